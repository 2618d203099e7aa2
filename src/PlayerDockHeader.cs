using System;


using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

using sg;

/// <summary>
/// Draws the floating header above a docked player's warship: rank badge and background, camp icon,
/// name with level, VIP digits, and server ranking badges. UpdatePlayerInfo rebuilds the contents
/// from a dock info record. LayoutPosition anchors the header to a world position in GUI space, and
/// Update reapplies it each frame so the header tracks the stored position.
/// </summary>
public class PlayerDockHeader : MonoBehaviour
{
    private static readonly float ScaleSize = 1.0f;
    private static readonly string[] RankBackground = new string[] {
		"Wings_Iron","Wings_Bronze","Wings_Silver","Wings_Gold","Wings_Diamond"
	};

    public PackedSprite[] VIPNumber;
    public Transform      VIPBg;

    public PackedSprite PlayerCamp;
    public SpriteText PlayerName;
    public PackedSprite PlayerNameBg;
    public PackedSprite[] RankLevel;
    public PackedSprite RankBg;

    public PackedSprite SvrRankSpritePrefab;

    private Vector3 mWarshipPos;
    private List<PackedSprite> mSvrRankSprites = new List<PackedSprite>();

    /// <summary>
    /// Rebuilds everything from info. Previously spawned ranking sprites are destroyed first, so
    /// repeated calls do not stack them.
    /// </summary>
    public void UpdatePlayerInfo(Player_Dock_Res.Player_Dock_Info info)
    {
		GUIMainTank.SetRankIconImpl(info.roleRank, RankLevel[0], RankLevel[1], RankLevel[2] );
		
		// Each background covers three ranks, clamped to the five entries. For example, rank 7
		// gives index 2 ("Wings_Silver"), and rank 14 or above gives "Wings_Diamond".
		int idx = info.roleRank / 3;
		if(idx < 0) idx = 0;
		if(idx >= RankBackground.Length -1 ) idx = RankBackground.Length - 1;
		RankBg.PlayAnim(RankBackground[idx]);
		
		
        GUIMainTank.SetCampIcon((CampType) info.campId, PlayerCamp);
        PlayerName.Text = info.admiralName+"(" + info.admiralDegree + 
			Singleton<Globals>.Instance.MDataTableManager.GetWordText(21200015)
				+ ")";
        PlayerNameBg.SetSize(PlayerName.PixelSize.x + 5, PlayerNameBg.height);

        // Places the camp icon just left of the name background, which is sized to the text width
        // plus 5.
        PlayerCamp.transform.localPosition = new Vector3(-(PlayerNameBg.width + PlayerCamp.width) / 2.0f, 0, 0);
        
        //VIP
        VIPBg.gameObject.SetActiveRecursively(true);
        // VIP 0 hides the badge, 1–9 shows one digit, and 10 or more shows "Red1" plus the units
        // digit. For example, 12 shows "Red1" and "Red2".
        if(info.vipDegree <= 9)
        {
            if(info.vipDegree == 0)
            {
                VIPBg.gameObject.SetActiveRecursively(false);
            }
            else
            {
                VIPNumber[1].Hide(true);
				VIPNumber[0].PlayAnim("Red"+info.vipDegree);
            }
        }
        else
        {
            VIPNumber[1].Hide(false);
            VIPNumber[0].PlayAnim("Red1");
            VIPNumber[1].PlayAnim("Red"+info.vipDegree % 10);
        }
        
        foreach (var old in mSvrRankSprites)
        {
            if (old != null)
                Destroy(old.gameObject);
        }
        mSvrRankSprites.Clear();

        var startPos = 30.0f;
        int offsetNum = 0;
        // Walks only the indices present in both lists. A first-place flag uses "i_0"; otherwise a
        // top-ten flag uses "i_1".
        for (int i = 0; i < Mathf.Min(info.isFirst.Count, info.isTopTen.Count); i++)
        {
            string playAnimName = null;
            if (info.isFirst[i])
            {
                playAnimName = i + "_0";
            }
            else if (info.isTopTen[i])
            {
                playAnimName = i + "_1";
            }

            if (playAnimName != null)
            {
                var sprite = Object.Instantiate(SvrRankSpritePrefab) as PackedSprite;
                mSvrRankSprites.Add(sprite);
                sprite.PlayAnim(playAnimName);
                sprite.gameObject.transform.parent = transform;
                // Badges stack upward from y = 30, each 0.8 of a sprite height above the previous
                // one.
                sprite.gameObject.transform.localPosition = new Vector3(0, startPos + sprite.height * 0.8f * offsetNum++, 0);
            }
        }

        transform.localScale = new Vector3(ScaleSize, ScaleSize, 1);
    }

    /// <summary>
    /// Stores the world position for Update, converts it to GUI coordinates, fixes depth at z =
    /// 450, and lifts the header 18 units.
    /// </summary>
    public void LayoutPosition(Vector3 worldPos)
    {
        mWarshipPos = worldPos;
        var screenPos = GUIManager.WorldToGUIPoint(worldPos);
        screenPos.z = 450.0f;
        transform.localPosition = screenPos + new Vector3(0, 18, 0);
    }

    void Update()
    {
        LayoutPosition(mWarshipPos);
    }
}
