using System.Collections.Generic;

/// <summary>
/// 扫荡: what a stage sweep brought, by run (raid number) and within each run by battle (NPC
/// number): the rewards and the items each battle gave.
/// </summary>
public class CopySweepData
{
	/// <summary>
	/// Basic rewards of a run or of one battle.
	/// </summary>
	public class BaseInfo
	{
		public int basicExp = 0;
		public int basicMoney = 0;
		public int basicContribution = 0;
		public int teachnology = 0;
	}

	/// <summary>
	/// An item a battle gave: where it went in the bag (or that it was sold at once), and its data.
	/// </summary>
	public class ItemInfo
	{
		public int itemId = 0;
		public int amount = 0;
		public int packType = 0;
		public int serialNumber = 0;
		public bool isSale = false;
		public ItemData mItemData = null;
	}

	/// <summary>
	/// One battle of a run.
	/// </summary>
	public class SingleBattleData
	{
		public int battleIndex = 0;
		public BaseInfo battleBaseInfo = new BaseInfo();
		public List<ItemInfo> listBattleItemInfo = new List<ItemInfo>();
	}

	/// <summary>
	/// One run through the stage, its battles by battle index.
	/// </summary>
	public class SingleCopyData
	{
		public int copyIndex = 0;
		public bool isFinished = false;
		public BaseInfo CopyBaseInfo = new BaseInfo();
		public SortedDictionary<int, SingleBattleData> dictSingleBattleData = new SortedDictionary<int, SingleBattleData>();
	}

	private SortedDictionary<int, SingleCopyData> _mDictSingleCopyData = new SortedDictionary<int, SingleCopyData>();

	/// <summary>
	/// Whether the sweep log is to be cleared before the next sweep starts.
	/// </summary>
	public bool isClearCopyData = true;

	/// <summary>
	/// Drops the runs of the last sweep.
	/// </summary>
	public void ClearCopyData()
	{
		_mDictSingleCopyData.Clear();
	}

	/// <summary>
	/// The runs of the sweep by run index, in order.
	/// </summary>
	public SortedDictionary<int, SingleCopyData> DictSingleCopyData
	{
		get { return _mDictSingleCopyData; }
	}
}
