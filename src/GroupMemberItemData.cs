/*
 * Holds one row of a faction member list: the row's widgets plus the Faction_Member they display.
 * The getters read that member directly, so SetFactionMemberData must be called before them,
 * including before SetSelectBgVisiable, which calls GetRoleId. Selecting a row always moves its
 * background. The expel and transfer buttons move as well only for the right viewer.
 */
using UnityEngine;
using sg;

public class GroupMemberItemData
{
    public UIListItemContainer container;
    public SpriteText _mTxtName;
    public SpriteText _mTxtLevel;
    public SpriteText _mTxtContributeValue;
    public SpriteText _mTxtLastLoginTime;
    public UIButton _mBtnTransferOwner;
    public UIButton _mBtnExpel;
    public UIButton _mBtnBg;
    public PackedSprite _mPsSelectBg;

    private Faction_Member _mFactionMemberData;

    public void SetSelectBgVisiable(bool _mVisiable, int OwnerId)
    {
        // Only z changes, because x and y are kept. True puts the background at 4 and false at
        // -3.5.
        _mPsSelectBg.transform.localPosition = _mVisiable ? new Vector3(_mPsSelectBg.transform.localPosition.x, _mPsSelectBg.transform.localPosition.y, 4)
                                                                : new Vector3(_mPsSelectBg.transform.localPosition.x, _mPsSelectBg.transform.localPosition.y, -3.5f);
        // The expel and transfer buttons move only when the local player is the owner (PlayerID
        // equals OwnerId) and this row is not the owner's own row. In every other case they stay
        // where they are.
        if (OwnerId != GetRoleId() && Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID == OwnerId)
        {
            _mBtnExpel.transform.localPosition = _mVisiable ? new Vector3(_mBtnExpel.transform.localPosition.x, _mBtnExpel.transform.localPosition.y, 4)
                                                                : new Vector3(_mBtnExpel.transform.localPosition.x, _mBtnExpel.transform.localPosition.y, -4.0f);
            // Both buttons use the same z values: 4 for true and -4 for false.
            _mBtnTransferOwner.transform.localPosition = _mVisiable ? new Vector3(_mBtnTransferOwner.transform.localPosition.x, _mBtnTransferOwner.transform.localPosition.y, 4)
                                                                        : new Vector3(_mBtnTransferOwner.transform.localPosition.x, _mBtnTransferOwner.transform.localPosition.y, -4.0f);
        }
    }

    public void SetFactionMemberData(Faction_Member _mData)
    {
        _mFactionMemberData = _mData;
    }

    public int GetRoleId()
    {
        return _mFactionMemberData.roleId;
    }

    public string GetRoleName()
    {
        return _mFactionMemberData.roleName;
    }

    public int GetRoleDegree()
    {
        return _mFactionMemberData.roleDegree;
    }

    public long GetLastLoginTime()
    {
      return _mFactionMemberData.lastLoginTime;
    }

    public int GetFactionContribution()
    {
      return _mFactionMemberData.factionContribution;
    }
}
