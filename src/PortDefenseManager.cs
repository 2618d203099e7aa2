using System.Collections.Generic;
using sg;

/// <summary>
/// 保卫战管理: keeps the port defence (team co-op) state the server's replies hand it (whether the
/// event is open, the team list, the player's team and its members, the morale boost) and has the
/// defence window (GUIPortDefense) redraw the parts that changed.
/// </summary>
public class PortDefenseManager
{
	/// <summary>
	/// The paging direction of the team list; its number is the request's upOrDown (1 up, 0 down).
	/// </summary>
	public enum EPageTurnType
	{
		Backward = 0,
		Forward = 1,
	}

	// 活动是否开启
	public bool puDefenseOn = false;

	// 保卫战战斗是否进行中
	public bool puIsDefenseBattlingOn = false;

	// 鼓舞值（百分比）
	public int puDefenseInspire = 0;

	// 当前所在队伍ID，-1为没有队伍
	public int puJoinTeamID = -1;

	// 退出当前队伍后要加入的队伍ID，-1为没有
	public int puJoinWantedTeamID = -1;

	// 翻页按钮请求的队伍列表
	public bool isPageBtnClicked = false;

	// 当前页的队伍
	public List<BI_PortDefense_Team_Mes> puListTeams = new List<BI_PortDefense_Team_Mes>();

	// 所在队伍的成员
	public List<BI_PortDefense_Team_Member_Mes> puListMembers = new List<BI_PortDefense_Team_Member_Mes>();

	// 战斗结果
	public GS2C_PortDefense_Notify_Battle_Result_Res puBattleData;

	/// <summary>
	/// The player's member ID in the team, or -1 when the player is not among its members.
	/// </summary>
	public int GetSelfMemberID()
	{
		int playerID = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
		if (null != puListMembers)
		{
			foreach (BI_PortDefense_Team_Member_Mes member in puListMembers)
			{
				if (member.roleID == playerID)
				{
					return member.memberID;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Redraws the team list of the defence window, when it is open.
	/// </summary>
	public void UpdateTeams()
	{
		GUIPortDefense gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIPortDefense>();
		if (null != gui)
		{
			gui.UpdateTeamData();
		}
	}

	/// <summary>
	/// Redraws the player's own team (its members and the start button), when the window is open.
	/// </summary>
	public void UpdateTeamMembers()
	{
		GUIPortDefense gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIPortDefense>();
		if (null != gui)
		{
			gui.UpdateJoinTeamData();
		}
	}

	/// <summary>
	/// Shows the morale boost and enables the boost buttons below 100%, when the window is open.
	/// </summary>
	public void UpdateInspireValue()
	{
		GUIPortDefense gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIPortDefense>();
		if (null != gui)
		{
			gui.UpdateInspireText();
		}
	}

	/// <summary>
	/// Orders the waves of the battle result before they are played. The result reply, as the
	/// protocol holds it (GS2C_PortDefense_Notify_Battle_Result_Res), carries no wave list, so
	/// there is nothing to order.
	/// </summary>
	public void SortWaveBattle()
	{
	}

	/// <summary>
	/// The defence battle of the player's team has been fought on the server. While it runs the
	/// window holds its team views back (they read puIsDefenseBattlingOn); the result reply holds
	/// no wave battles to play back, so the battle ends with it and the views are redrawn.
	/// </summary>
	public void BeginDefenseBattle()
	{
		puIsDefenseBattlingOn = true;
		// The start request showed the radar overlay; the answer has come.
		GUIRadarScan.Hide();
		EndDefenseBattle();
	}

	private void EndDefenseBattle()
	{
		puIsDefenseBattlingOn = false;
		UpdateTeams();
		UpdateTeamMembers();
		UpdateInspireValue();
	}
}
