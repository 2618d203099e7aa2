/*
 * Base for GUI items that take values and follow a world position.
 */
using UnityEngine;

public abstract class EZ3DItem : MonoBehaviour
{
	public abstract void SetValue(params object[] args);

	public abstract void Reposition(Vector3 worldPos);
}
