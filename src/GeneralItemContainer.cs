/*
 * Holds inspector references for an avatar check button, its icon sprite and a profession icon.
 */
using UnityEngine;

public class GeneralItemContainer : MonoBehaviour
{
	public UICheckButton AvatarBGBtn;
	public PackedSprite AvatarIconPS;
    public AttributeIcon GeneralProfession;
}
