using System.Collections.Generic;
using System.Security;

/// <summary>
/// The enemy fleets of each copy (副本敌人): one "Item" row per fleet, Copy_ID and NPC_Fleet_ID,
/// kept in file order.
/// </summary>
public class CopyMonsterConfig : ConfigBase
{
	private Dictionary<int, List<int>> _mFleetIDs = new Dictionary<int, List<int>>();

	public override bool Load(SecurityElement element)
	{
		if (element.Tag != "Items" || element.Children == null)
			return false;
		foreach (SecurityElement child in element.Children)
		{
			if (child.Tag != "Item")
				continue;
			int copyID = StrParser.ParseDecInt(child.Attribute("Copy_ID"), -1);
			List<int> fleets;
			if (!_mFleetIDs.TryGetValue(copyID, out fleets))
				_mFleetIDs[copyID] = fleets = new List<int>();
			fleets.Add(StrParser.ParseDecInt(child.Attribute("NPC_Fleet_ID"), -1));
		}
		return true;
	}

	/// <summary>
	/// The copy's enemy fleets; empty for a copy without any.
	/// </summary>
	public List<int> GetFleetIDs(int copyID)
	{
		List<int> fleets;
		return _mFleetIDs.TryGetValue(copyID, out fleets) ? fleets : new List<int>();
	}
}
