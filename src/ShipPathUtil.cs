/*
 * Maps grid points of the exploration map to local positions and steps one row forward per move.
 * Each step raises y by one and shifts x by the EDirection value (-1, 0 or 1). PointLogin2Phy
 * scales x by colLength and y by rowLength, then adds originalPhyPoint.
 */
using UnityEngine;

public class ShipPathUtil 
{
	public enum EDirection
	{
		Left 	= -1,
		Middle 	= 0,
		Right 	= 1,
	}
	
	public class LogicPoint
	{
		public int x;
		public int y;
		
		public LogicPoint(){}
		public LogicPoint(int x,int y)
		{
			this.x = x;
			this.y = y;
		}
	}
	
	public LogicPoint currLogicPoint;
	
	public float rowLength = 110;
	public float colLength = 75;
	
	public Vector3 originalPhyPoint=new Vector3(-120,-230);
	public int maxRowID=4;
	
	public ShipPathUtil(){}
	
	public Vector3 PointLogin2Phy(LogicPoint lp)
	{
		// Example: (1,2) gives (75-120, 220-230) = (-45,-10).
		return (new Vector3(){x=(lp.x+0)*colLength,y=(lp.y+0)*rowLength}+originalPhyPoint);
	}
	
	public LogicPoint ToNextLogicPoint(EDirection direction)
	{
		LogicPoint lp = new LogicPoint();
		
		switch(direction){
		case EDirection.Left:
			lp.x = currLogicPoint.x-1;
			break;
		case EDirection.Middle:
			lp.x = currLogicPoint.x;
			break;
		case EDirection.Right:
			lp.x = currLogicPoint.x+1;
			break;
		}	
		
		lp.y = currLogicPoint.y+1;
		
		return lp;
	}
	
	public Vector3 ToNextPhyPoint(EDirection direction)
	{		
		return PointLogin2Phy(ToNextLogicPoint(direction));
	}
	
	public LogicPoint RandomNextLogicPoint()
	{
		// The integer Range excludes its upper bound, so it yields -1, 0 or 1, the EDirection
		// values.
		int rand = UnityEngine.Random.Range(-1,2);
		
		return ToNextLogicPoint((EDirection)rand);
	}
	
	public EDirection RandomNextDirection()
	{
		return (EDirection)UnityEngine.Random.Range(-1,2);
	}
}
