using UnityEngine;

/// <summary>
/// 船员头像的数据
/// 是否有头像数据
/// 单个将领数据
/// </summary>
public class ShipAvatarData
{
    /// <summary>
    /// When false, singleGeneralData should not be read.
    /// </summary>
    public bool hasGaneral;
    public SingleGeneralData singleGeneralData;
}
