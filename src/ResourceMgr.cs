using UnityEngine;

/// <summary>
/// Loads the game's assets by their path under Resources and hands them to a callback with an
/// error text (null when the load succeeded). Loads without a callback only bring the asset in
/// ahead of use.
/// </summary>
public class ResourceMgr : MonoBehaviour
{
	public delegate void ResourceDelegate(UnityEngine.Object obj, string error);

	public void Load(string path, ResourceDelegate callback = null)
	{
		UnityEngine.Object obj = string.IsNullOrEmpty(path) ? null : Resources.Load(path);
		if (null == callback)
		{
			return;
		}

		callback(obj, null == obj ? "Load Error! Resources/" + path : null);
	}
}
