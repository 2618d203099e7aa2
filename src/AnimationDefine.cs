using UnityEngine;
/// <summary>
/// 战斗单位动画片段定义.
/// </summary>
public class AnimationDefine
{
    /// <summary>
    /// 待机动画
    /// </summary>
    public const string ANIMATION_IDLE = "idle";
    /// <summary>
    /// 移动动画
    /// </summary>
    public const string ANIMATION_MOVE = "move";
    /// <summary>
    /// 攻击动画
    /// </summary>
    public const string ANIMATION_ATTACK = "attack";
    /// <summary>
    /// 受击动画
    /// </summary>
    public const string ANIMATION_HURT = "hurt";
    /// <summary>
    /// 死亡动画
    /// </summary>
    public const string ANIMATION_DEAD = "die";
}
