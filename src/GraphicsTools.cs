using UnityEngine;

/// <summary> Helpers that build scene objects from prefabs. </summary>
public class GraphicsTools
{
	/// <summary>
	/// Instantiates the prefab at path and names the copy; dontDestroy keeps it across scenes.
	/// </summary>
	public static GameObject ManualCreateObject(string path, string name, bool dontDestroy)
	{
		Object prefab = Resources.Load(path);
		if (null == prefab)
		{
			Debug.LogWarning("[GraphicsTools]: can not load " + path);
			return null;
		}
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.name = name;
		if (dontDestroy)
		{
			Object.DontDestroyOnLoad(go);
		}
		return go;
	}
}
