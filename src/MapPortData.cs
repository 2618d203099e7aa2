using sg;

/// <summary>
/// 港口信息
/// </summary>
public class MapPortData
{
	/// <summary>
	/// 港口信息数组数据结构
	/// </summary>
	public struct MapPortInfo
	{
		public int PortID; // 位置ID range:1~14

		public int PortCampRequire; // 进入港口阵营的要求

		public int PortCampID; // 当前港口所属阵营

		public int PortFlourishLevel; // 港口的繁荣度对应的阶段 0：未划分阵营 1、2、3：阵营

		public int PortLevelRequire; // 进入当前港口的等级要求

		public int PortFeatRequire; // 进入当前港口的战功要求

		public int PortTaskRequire; // 进入当前港口的前置任务要求

		public long PortFlourishValue; // 当前港口的繁荣度

		public bool IsCanEnter; // 当前港口是否可以进入

		public bool IsCanContest; // 当前港口是否可以争夺

		public string MaxFlourishMoneyName; // 繁荣度最高的帮会的名字

		public string WinnerPlayerName; // 繁荣度最高的玩家的名字
	}

	//港口信息数组
	public MapPortInfo[] mMapPortInfoList = new MapPortInfo[14];
}
