using UnityEngine;

/// <summary>
/// 角色信息窗口（武将、战舰）的子面板基类：由所在窗口显示/隐藏并刷新。
/// IsNeedCreate 为 true 时，下一次 UpdateGUI 重新创建面板内容。
/// </summary>
public class RoleBasePanel : MonoBehaviour
{
	[HideInInspector]
	public bool IsNeedCreate = true;

	protected virtual void Awake()
	{
	}

	/// <summary>
	/// 刷新面板内容
	/// </summary>
	public virtual void UpdateGUI()
	{
	}

	/// <summary>
	/// 面板被隐藏时释放选中状态
	/// </summary>
	public virtual void HideGUI()
	{
	}

	/// <summary>
	/// 点击了窗口中没有功能的区域
	/// </summary>
	public virtual void OnClickNonFunctionalArea(IUIObject obj)
	{
	}

	public virtual void SetVisible(bool visible)
	{
		gameObject.SetActiveRecursively(visible);
	}

	/// <summary>
	/// The nearest T above this panel (the window holding it), or null when it has none.
	/// </summary>
	public T GetGUIParentInst<T>() where T : Component
	{
		Transform parent = transform.parent;
		while (null != parent)
		{
			T inst = parent.GetComponent<T>();
			if (null != inst)
				return inst;
			parent = parent.parent;
		}
		return null;
	}
}
