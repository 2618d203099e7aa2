/// <summary>
/// Holds one list row's widgets together with the record behind it, which is either a friend record
/// or a nearby-player record. SetFriendData stores the object in one of the two fields according to
/// the flag. Every getter reads the friend record when it is set and otherwise the nearby one, so
/// calling a getter before SetFriendData dereferences a null field. IsFriendOrNearby is true only
/// for friend rows. The selection highlight is shown or hidden by moving selectedBg along z, to -1
/// or to 10, rather than by deactivating it.
/// </summary>
public class FriendItemData
{
    public UIListItemContainer container;
    
    public PackedSprite avatar;
    public SpriteText name;
    public UIButton chatBtn;
    public UIButton forbiddenBtn;
    public UIButton deleteBtn;
    
    public UIButton bgBtn;
    public PackedSprite selectedBg;
    
    private sg.Friend_Res friendData;
    private sg.Nearby_Friend_Res nearbyData;

    public FriendItemData()
    {
    }

    public void SetFriendData(object _friend, bool _friendOrNearby)
    {
        if(_friendOrNearby)
            friendData = (sg.Friend_Res)_friend;
        else
            nearbyData = (sg.Nearby_Friend_Res)_friend;
    }

    public string GetAvatar()
    {
        return friendData != null ? friendData.Admiral_Avatar : nearbyData.Admiral_Avatar;
    }

    public string GetFriendName()
    {
        return friendData != null ? friendData.Admiral_Name : nearbyData.Admiral_Name;
    }

    public int GetArenaRanking()
    {
        return friendData != null ? friendData.Arena_Ranking : nearbyData.Arena_Ranking;
    }

    public string GetLocation()
    {
        return friendData != null ? friendData.location : nearbyData.location;
    }

    public int GetRoleId()
    {
        return friendData != null ? friendData.roleId : nearbyData.roleId;
    }

    public int GetLevel()
    {
        return friendData != null ? friendData.level : nearbyData.level;
    }

    public bool IsFriendOrNearby()
    {
        return friendData != null;
    }

    public void SetSelectedBgVisible(bool _visible)
    {
        if (selectedBg != null)
            selectedBg.transform.localPosition = _visible ? new UnityEngine.Vector3(0, 0, -1) : new UnityEngine.Vector3(0, 0, 10);
    }
}
