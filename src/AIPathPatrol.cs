using UnityEngine;

// 定点巡逻的数据
[System.Serializable]
public class PathPointInfo
{
	// 点的位置
	public Vector3 Position;
	// 转弯时间
	public float TransformTime;
	// 停留时间
	public float DelayTime;
};


/// <summary>
/// Skill AI component; its Start and Update hooks hold no logic.
/// </summary>
public class AISkillController : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
