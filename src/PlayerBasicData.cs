using sg;

/// <summary>
/// 玩家基本信息
/// </summary>
public class PlayerBasicData
{
	public string Name; // 当前名称
	public string AvatarName; // 当前形象
	public string FleetName; // 舰队名

	public PlayerGender Gender; // 性别
	public string GenderName; // 性别成熟度

	public int CountryID; // 国家标志

	public string CountryName; // 国家标志名

	public CampType CampID; // 阵营
	public string CampName; // 阵营名

	public int CurrentExp = 0; // 当前经验值
	/// <summary>
	/// Holds the value from just before the last level-up.
	/// </summary>
	public int PreCurrentExp = 0; // 当前经验值【升级前一刻】
	public int NextLevelExp = 0; // 升到下一级所需经验

	public int Level = 0; // 当前等级
}
