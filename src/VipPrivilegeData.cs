using UnityEngine;

/// <summary>
/// 会员特权数据
/// </summary>
public class VipPrivilegeData
{
}
