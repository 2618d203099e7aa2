/*
 * Holds one row of a faction application list: the row's widgets plus the Faction_Member it shows.
 * The getters read that member directly, so SetFactionData must be called before any of them.
 * SetSelectBgVisiable moves the background and both answer buttons together.
 */
using UnityEngine;
using sg;


public class GroupApplyingItemData
{
    public UIListItemContainer container;
    public SpriteText _mTxtName;
    public UIButton _mBtnAgree;
    public UIButton _mBtnDisagree;
    public UIButton _mBtnBg;
    public PackedSprite _mPsSelectBg;

    private Faction_Member _mFactionData;

    public void SetSelectBgVisiable(bool _mVisiable)
    {
        // Only z changes, because x and y are kept. True puts all three at z 4. False puts the
        // background at -3.5 and the agree and disagree buttons at -4, so the buttons always
        // switch together with the background.
        _mPsSelectBg.transform.localPosition = _mVisiable ? new Vector3(_mPsSelectBg.transform.localPosition.x, _mPsSelectBg.transform.localPosition.y, 4)
                                                          : new Vector3(_mPsSelectBg.transform.localPosition.x, _mPsSelectBg.transform.localPosition.y, -3.5f);
        _mBtnAgree.transform.localPosition = _mVisiable ? new Vector3(_mBtnAgree.transform.localPosition.x, _mBtnAgree.transform.localPosition.y, 4)
                                                        : new Vector3(_mBtnAgree.transform.localPosition.x, _mBtnAgree.transform.localPosition.y, -4.0f);
        _mBtnDisagree.transform.localPosition = _mVisiable ? new Vector3(_mBtnDisagree.transform.localPosition.x, _mBtnDisagree.transform.localPosition.y, 4)
                                                               : new Vector3(_mBtnDisagree.transform.localPosition.x, _mBtnDisagree.transform.localPosition.y, -4.0f);
    }

    public void SetFactionData(Faction_Member _mData)
    {
        _mFactionData = _mData;
    }

    public string GetRoleName()
    {
        return _mFactionData.roleName;
    }

    public int GetRoleId()
    {
        return _mFactionData.roleId;
    }

    public int GetRoleDegree()
    {
        return _mFactionData.roleDegree;
    }
}
