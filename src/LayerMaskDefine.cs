using UnityEngine;

/// <summary>
/// The layers the scripts put objects on, by the project's layer names.
/// </summary>
public class LayerMaskDefine
{
	public static readonly int DEFAULT = LayerMask.NameToLayer("Default");
	public static readonly int IGNORE_RAYCAST = LayerMask.NameToLayer("Ignore Raycast");
	public static readonly int GUI = LayerMask.NameToLayer("GUI");

	/// <summary>
	/// Puts the object and everything under it on the layer.
	/// </summary>
	public static void SetLayerRecursively(GameObject go, int layer)
	{
		if (null == go)
		{
			return;
		}
		go.layer = layer;
		foreach (Transform child in go.transform)
		{
			SetLayerRecursively(child.gameObject, layer);
		}
	}
}
