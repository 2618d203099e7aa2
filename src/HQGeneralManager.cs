using System.Collections.Generic;

/// <summary>
/// 司令部将领管理: keeps the generals the headquarters offers for hire, one list per profession,
/// as the harbour-general reply hands them; the recruit, recall and leave replies find a general
/// there by its general ID to change its state.
/// </summary>
public class HQGeneralManager
{
	private Dictionary<EGeneralProfession, List<HQGeneralData>> _mRecruitGeneralDatas = new Dictionary<EGeneralProfession, List<HQGeneralData>>();

	/// <summary>
	/// Empties the list of one profession.
	/// </summary>
	public void ClearHQRecruitGeneraDataList(EGeneralProfession profession)
	{
		List<HQGeneralData> list;
		if (_mRecruitGeneralDatas.TryGetValue(profession, out list))
		{
			list.Clear();
		}
	}

	/// <summary>
	/// Adds a general to the list of its profession.
	/// </summary>
	public void AddRecruitGeneralData(HQGeneralData data)
	{
		EGeneralProfession profession = data.GeneralData.BasicData.Profession;
		List<HQGeneralData> list;
		if (!_mRecruitGeneralDatas.TryGetValue(profession, out list))
		{
			list = new List<HQGeneralData>();
			_mRecruitGeneralDatas.Add(profession, list);
		}
		list.Add(data);
	}

	/// <summary>
	/// The offered generals of one profession, in the order the reply gave them.
	/// </summary>
	public List<HQGeneralData> GetRecruitGeneralDataList(EGeneralProfession profession)
	{
		List<HQGeneralData> list;
		return _mRecruitGeneralDatas.TryGetValue(profession, out list) ? list : new List<HQGeneralData>();
	}

	/// <summary>
	/// The offered general with this general ID (the general's LogicID), or null.
	/// </summary>
	public HQGeneralData GetRecruitGeneralData(int generalId)
	{
		foreach (List<HQGeneralData> list in _mRecruitGeneralDatas.Values)
		{
			foreach (HQGeneralData data in list)
			{
				if (data.GeneralData.BasicData.LogicID == generalId)
				{
					return data;
				}
			}
		}
		return null;
	}
}
