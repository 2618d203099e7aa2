/*
 * Holds one faction contribution log entry for a list row, beside the row's UI container and text
 * control. Each getter reads one field of the stored record, so the getters reflect whatever
 * SetFactionLogData last stored.
 */
using sg;

public class GroupLogItemData
{
    //声望信息容器
    public UIListItemContainer         container;
    //文本控件
    public SpriteText                  _mTxtMessage;

    //私有成员
    //声望信息
    private Faction_View_Contribution_Logs_Res.Faction_Contribution _mFactionLogData;

    //构造函数
    public GroupLogItemData()
    {
    }

    //设置声望记录数值
    public void SetFactionLogData(Faction_View_Contribution_Logs_Res.Faction_Contribution _mData)
    {
        // Replaces any earlier entry; the value passed in is stored without any check.
        _mFactionLogData = _mData;
    }

    //获取将领Id
    public int GetRoleId()
    {
        return _mFactionLogData.roleId;
    }

    //获取将领名字
    public string GetAdmiralName()
    {
        return _mFactionLogData.admiralName;
    }

    //获取时间
    public long GetCreateTime()
    {
        return _mFactionLogData.createTime;
    }

    //获取战功
    public int GetReceiveFeat()
    {
        return _mFactionLogData.receiveFeat;
    }

    //获取声望
    public int GetReceiveFactionContribution()
    {
        return _mFactionLogData.receiveFactionContribution;
    }

    //获取团队经验
    public int GetReceiveFactionExp()
    {
        return _mFactionLogData.receiveFactionExp;
    }
}
