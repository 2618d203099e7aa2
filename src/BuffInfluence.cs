using GameData;

/// <summary>
/// （装备属性）buff描述、加成值类
/// </summary>
public class BuffInfluence
{
    /// <summary>
    /// buff的ID
    /// </summary>
    public int ID;

    /// <summary>
    /// buff的加成值
    /// </summary>
    public int Value;

    /// <summary>
    /// buff的加成值,浮点数类型
    /// </summary>
    public float ValueFactor;
}
