/*
 * Shows a sprite animation at a point in the world. SetValue plays the animation named by its
 * first argument, and Reposition converts a world position to GUI coordinates at depth 500.
 */
using UnityEngine;

public class EZ3DEffectText : EZ3DItem
{
    PackedSprite _mEffectText = null;

    public EZ3DEffectText()
        : base()
    {
        
    }

    void Awake()
    {
        _mEffectText = GetComponent<PackedSprite>();
    }

    public override void SetValue(params object[] args)
    {
        _mEffectText.PlayAnim((string)args[0]);
    }

    public override void Reposition(Vector3 worldPos)
    {
        Vector3 guiPos = GUIManager.WorldToGUIPoint(worldPos);
        transform.localPosition = new Vector3(guiPos.x, guiPos.y, 500.0f);
    }
}
