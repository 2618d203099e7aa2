using System.Collections.Generic;

/// <summary>
/// 副本: one stage of a sea area; its basic data from the server's stage list and the copy table,
/// its chests and its enemies as entering it set them.
/// </summary>
public class CopyData
{
	public CopyBasicData MCopyBasicData = new CopyBasicData();
	public CopyChestData MCopyChestData = new CopyChestData();
	public CopyMonsterData MCopyMonsterData = new CopyMonsterData();
}

/// <summary>
/// A stage as the stage list gives it (ID, score, whether it may be entered or swept, what
/// entering costs) and as the copy table names it.
/// </summary>
public class CopyBasicData
{
	public int CopyID = 0;
	public int SeaAreaID = 0;
	public int CopyScore = 0;
	public bool CopyIsAllowEnter = false;
	public bool CopyIsAllowRaids = false;
	public int CopyIngotRequire = 0;
	public int CopyMoneyRequire = 0;
	public int CopyOilRequire = 0;
	public bool isElitCopy = false;

	public string CopyName = string.Empty;
	/// <summary>
	/// GUICopySelect.SingleCopyData.ECopyType as a number (common, elite, boss).
	/// </summary>
	public int CopyType = 0;
	public string CopyPic = string.Empty;
	public string CopySceneName = string.Empty;
	public string BattleSceneName = string.Empty;
	public string CopyEnterCameraTrack = string.Empty;

	/// <summary>
	/// Takes the stage's name from the copy table (the table has no other columns yet: type,
	/// picture, scene, battle scene and camera track keep their values).
	/// </summary>
	public void FillDataFromConfig()
	{
		CopyConfig config = Singleton<Globals>.Instance.MDataTableManager.GetConfig<CopyConfig>();
		CopyElement element = null;
		if (null == config || !config.GetCopyElement(CopyID, out element))
		{
			return;
		}
		CopyName = Singleton<Globals>.Instance.MDataTableManager.GetWordText(element._copyNameID);
	}
}

/// <summary>
/// The chests of the stage entered.
/// </summary>
public class CopyChestData
{
	public List<int> ChestIDList = new List<int>();
}

/// <summary>
/// The enemies of the stage entered: FillDataFromConfig takes the stage's enemy fleets from the
/// copy monster table; a fleet beaten in the stage leaves MonsterFleetIDList.
/// </summary>
public class CopyMonsterData
{
	public int CopyID = 0;
	public List<int> MonsterFleetIDList = new List<int>();

	public void FillDataFromConfig()
	{
		MonsterFleetIDList.Clear();
		CopyMonsterConfig config = Singleton<Globals>.Instance.MDataTableManager.GetConfig<CopyMonsterConfig>();
		if (null != config)
			MonsterFleetIDList.AddRange(config.GetFleetIDs(CopyID));
	}
}
