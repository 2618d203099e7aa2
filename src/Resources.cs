/*
 * Wraps UnityEngine.Resources loading so that a failed load is logged with its path and passed to
 * ShowDebugError. It also keeps one shared red, half-transparent SpriteText, created by the first
 * Awake under this object. Because gui is static, later Awakes only clear its text, and OnDestroy
 * destroys its GameObject.
 */
using UnityEngine;
using System;
using System.Text;

public class Resources : MonoBehaviour
{
	private static SpriteText gui =  null;
	
	private static int index = 0;
	private static StringBuilder sb = new StringBuilder();
	
	void Awake()
	{
		if (gui == null) {
			gui = (new GameObject("Debug Error")).AddComponent<SpriteText>();
			gui.gameObject.layer = this.gameObject.layer;
			gui.transform.parent = this.transform;
			// Integer halves of the screen size put it near the top left; for example, on 1280x720
			// the local position is (-640, 280, 10).
			gui.transform.localPosition = new Vector3(-Screen.width / 2, Screen.height / 2 - 80, 10);
			gui.SetCharacterSize(12);
			gui.Color = new Color(1, 0, 0, 0.5f);
		}

        gui.Text = string.Empty;
	}

	void OnDestroy()
	{
		if (gui != null)
			GameObject.Destroy(gui.gameObject);
	}
	
	public static UnityEngine.Object Load(string assetPath)
	{
		UnityEngine.Object obj = UnityEngine.Resources.Load(assetPath);
		if (obj == null)
		{
			Debug.LogError("Load Error! Resources/" + assetPath);
			ShowDebugError(assetPath);
		}
		return obj;
	}
	
	public static UnityEngine.Object LoadAssetAtPath(string assetPath, System.Type type)
	{
		UnityEngine.Object obj = UnityEngine.Resources.LoadAssetAtPath(assetPath, type);
		// Unlike Load, this one reports a null result only when Debug.EnableResourceErrorMode is
		// set.
		if (obj == null && Debug.EnableResourceErrorMode)
		{
			Debug.LogError("Load Error! Resources/" + assetPath);
			ShowDebugError(assetPath);
		}
		return obj;
	}

	public static void UnloadUnusedAssets()
	{
		UnityEngine.Resources.UnloadUnusedAssets();
	}

    private static void ShowDebugError(string assetPath)
    {
    }
}
