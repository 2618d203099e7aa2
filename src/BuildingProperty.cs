using UnityEngine;
/// <summary>
/// Data-only component with no methods; its public fields are serialized by Unity and editable in
/// the inspector.
/// </summary>
public class BuildingProperty : MonoBehaviour
{		
	public int ID; // 星系ID
	public int LogicID; // 逻辑索引
	public EBuildingType Type; // 星系类型
	public string Name; // 星系名字
	public string NpcName;
	public string NpcIcon;
	public int FlourishRequire; // 消耗繁荣度
	public int DefenseRequire;  // 消耗防御度
	public int CampRequire;		// 阵营亲密度
	public string ModelName;  // 模型名称
	public string TextureName; // 材质名称
	public string ParticleName;  // 特效名字
	public int FunctionID;	// 效果ID
	public int BuffID;	// BUFF 效果
	public int CampID;
	public string Remark1;
	public string Remark2;
}
