/*
 * Holds inspector-set references to one commander avatar slot's sprites, buttons and profession
 * icon, with no logic.
 */
using UnityEngine;


public class HQItemContainer : MonoBehaviour 
{
    public PackedSprite AvatarIconPS;
    public UICheckButton AvatarBGBtn;
    public UIButton StarBGBtn;
    public PackedSprite Label_General;
    public AttributeIcon GeneralProfession;
}
