/*
 * Base for text components that are set by a string and placed from world positions.
 */
using UnityEngine;

public abstract class EZ3DText : MonoBehaviour
{
    public abstract void SetText(string text);

    public abstract void Reposition(Vector3 worldPos);
}
