using System;
using UnityEngine;

/// <summary>
/// Holds the GUI items that follow the 3D scene (building names, ship labels) under
/// EZ3DItemParent, and plays the task and battle end effects in front of the screen.
/// </summary>
public class EZ3DItemManager : MonoBehaviour
{
	public const string ITEM_PARENT_NAME = "EZ3DItemParent";
	public const string TASK_ACCEPT_EFFECT = "GUI/Effect/TaskAcceptEffect";
	public const string TASK_FINISH_EFFECT = "GUI/Effect/TaskFinishEffect";
	public const string BATTLE_END_EFFECT = "GUI/Effect/BattleEndEffect";

	public Transform EZ3DItemParent;

	/// <summary>
	/// The inverse of EZ3DItemParent's scale, to turn screen pixels into its local units.
	/// </summary>
	public Vector3 EZ3DItemParentScaleInv
	{
		get {
			Vector3 scale = EZ3DItemParent.lossyScale;
			return new Vector3(scale.x != 0f ? 1f / scale.x : 1f, scale.y != 0f ? 1f / scale.y : 1f, scale.z != 0f ? 1f / scale.z : 1f);
		}
	}

	void Awake()
	{
		if (null == EZ3DItemParent)
		{
			GameObject parent = GameObject.Find(ITEM_PARENT_NAME);
			if (null == parent)
			{
				// Under the GUI camera's object, where the guidance looks for the building labels
				// (and which stays across scene changes).
				parent = new GameObject(ITEM_PARENT_NAME);
				parent.transform.parent = GameObject.Find(GUIManager.GUI_CAMERA_NAME).transform;
			}
			EZ3DItemParent = parent.transform;
		}
	}

	/// <summary>
	/// The effect of a task accepted (accepted true) or finished; onEnd runs when it is over.
	/// </summary>
	public void PlayTaskEffect(bool accepted, Action onEnd)
	{
		StartCoroutine(Singleton<Globals>.Instance.MGUIManager.PlayGUIEffect(accepted ? TASK_ACCEPT_EFFECT : TASK_FINISH_EFFECT, onEnd));
	}

	/// <summary>
	/// The effect shown when the player comes back from a battle with its result.
	/// </summary>
	public void PlayBattleEffect(GameData.BattleGameData.BattleResult result, Action onEnd)
	{
		StartCoroutine(Singleton<Globals>.Instance.MGUIManager.PlayGUIEffect(BATTLE_END_EFFECT, onEnd));
	}
}
