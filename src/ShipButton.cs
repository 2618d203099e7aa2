/*
 * Holds one fleet member's role data and slot index for the boss battle GUI. The data is set in a
 * single SetData call and read through getters.
 */
using UnityEngine;


public class ShipButton
{
	//战舰按钮
	public UIButton shipButton; 
	private int roleId = -1;
	private string roleName = string.Empty;
	private int roleDegree = -1;
	private string roleImage = string.Empty;
	private int totalHarm = -1;
	private int harmNo = -1;
	/// <summary>
	/// Stays -1 until SetData runs. For the local player it is the own-ship slot, myShips length
	/// minus two.
	/// </summary>
	private int c_BossBattleShipIndex = -1;
	
	public void SetData(int roleId
		,string roleName
		,int roleDegree
		,string roleImage
		,int totalHarm
		,int harmNo
		,int index )
	{
		this.roleId = roleId;
		this.roleDegree = roleDegree;
		this.roleName = roleName;
		this.roleImage = roleImage;
		this.totalHarm = totalHarm;
		this.harmNo = harmNo;
		this.c_BossBattleShipIndex = index;
	}
	
	public string GetRoleName()
	{
		return roleName;
	}
	
	public int GetRoleDegree()
	{
		return roleDegree;
	}
	
	public string GetRoleImage()
	{
		return roleImage;
	}
	
	public int GetRoleHarmNo()
	{
		return harmNo;
	}
	
	public int GetRoleTotalHarm()
	{
		return totalHarm;
	}
	
	
	public int GetC_BossBattleShipIndex()
	{
		return c_BossBattleShipIndex;
	}
	
}
