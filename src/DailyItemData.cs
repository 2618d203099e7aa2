/*
 * Holds one daily entry's UI controls, date and name texts, and a claimable flag.
 */
using UnityEngine;

class DailyItemData
{
    public UICheckButton uiCheckBox;
    public PackedSprite uiIcon;
    public SpriteText uiDate;
    public SpriteText uiName;
    public bool canGetable = false;
    public string strDate;
    public string strName;

}
