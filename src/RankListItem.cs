/*
 * One row of a rank list, showing rank, name, device icon and up to two values from a Rank_Detail,
 * which it keeps for the context menu.
 */
using UnityEngine;
using sg;

public class RankListItem : UIListItemContainer
{
    public SpriteText Id;
    public SpriteText Name;
    public PackedSprite Bg;
    public SpriteText Attr0;
    public SpriteText Attr1;
    public PackedSprite DeviceModelIcon;

    public Rank_Detail Rank_Detail;

    private float mAttr0Pos_x;
    private float mAttr1Pos_x;

    /// <summary>
    /// Saves the column x positions set in the prefab so UpdateItem can restore them after centring
    /// Attr0.
    /// </summary>
    void Awake()
    {
        base.Awake();
        mAttr0Pos_x = Attr0.transform.localPosition.x;
        mAttr1Pos_x = Attr1.transform.localPosition.x;
    }

    public void SetItemBgAlpha(float alpha)
    {
        alpha = Mathf.Clamp01(alpha);
        Bg.Color = new Color(1.0f, 1.0f, 1.0f, alpha);
    }

    public void UpdateItem(Rank_Detail rankData)
    {
        Attr0.Text = rankData.rankValue1.ToString();
        Id.Text = rankData.rankID.ToString();
        Name.Text = rankData.admiralName;
        Rank_Detail = rankData;

        DeviceModelIcon.PlayAnim(rankData.deviceModel == 0 ? "AndroidIcon" : "AppleIcon");
        
        // With no second value, Attr1 moves off to x 3000 and Attr0 is centred between the two
        // columns; columns at 100 and 200 put it at 150.
        if (rankData.rankValue2 == 0)
        {
            Attr1.transform.localPosition = new Vector3(3000.0f, 0.0f, 0.0f);
            Attr0.transform.localPosition = new Vector3((mAttr0Pos_x + mAttr1Pos_x) * 0.5f, Attr0.transform.localPosition.y, Attr0.transform.localPosition.z);
        }
        else
        {
            Attr0.transform.localPosition = new Vector3(mAttr0Pos_x, Attr0.transform.localPosition.y, Attr0.transform.localPosition.z);
            Attr1.transform.localPosition = new Vector3(mAttr1Pos_x, Attr0.transform.localPosition.y, Attr0.transform.localPosition.z);
            // The second value is in hundredths of a percent, so 1234 shows as 12.34%.
            Attr1.Text = (rankData.rankValue2 / 100.0f).ToString("F2") + "%";
        }
    }
}
