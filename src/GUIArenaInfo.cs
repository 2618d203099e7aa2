/*
 * Builds a window that lists the player's arena battle log as coloured sentences. InitializeGUI
 * runs only once because of the _mIsLoaded flag. It parents the window under the GUI camera, finds
 * the scroll list and sets the title from the word table. UpdateData then reads the actor's held
 * battle-log dictionary. For each non-null entry it places a copy of singleBattleLogLine inside a
 * new list-item container, composes one sentence from elapsed time, win or loss and rank change,
 * and appends that container to the scroll list. UpdateData never clears the list first, so every
 * call adds a fresh set of lines.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIArenaInfo : GUIWindowForm
{
    private Transform _mRootTransform;

    private UIButton _mCloseBTN;

    public SpriteText mWindowTitle;

    public GameObject singleBattleLogLine;

    public GameObject ItemContainerObject;

    private UIScrollList mScrollList;

    public GUIArenaInfo()
    {
    }

    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    protected void Awake()
    {
        base.Awake();
    }

    protected void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void InitializeGUI()
    {       
        if (_mIsLoaded)
            return;

        _mIsLoaded = true;

        _mRootTransform = transform;

        // The window is attached to the GUI camera at local z 120, so its depth is fixed relative
        // to that camera. The other arena window here uses z 800.
        _mRootTransform.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
        _mRootTransform.localPosition = new Vector3(0, 0, 120);

        mScrollList = _mRootTransform.FindChild("CustomRoot/BattleLogList").GetComponent<UIScrollList>();
        mWindowTitle.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900031);

        GUILevel = 9;
    }

    public void UpdateData()
    {
        // mScrollList is assigned only in InitializeGUI, so without this guard the AddItem and
        // ScrollToItem calls below would run on a null list.
        if (!_mIsLoaded)
            return;

        // Dictionary enumeration order is not defined by key, so log lines appear in whatever
        // order the dictionary yields its values.
        Dictionary<int, ArenaBattleLogData> mBattleLogList = Singleton<Globals>.Instance.MGameDataManager.MActorData.MHoldArenaBattleLogList;

        foreach (ArenaBattleLogData singleBattleLogData in mBattleLogList.Values)
        {
            if (singleBattleLogData == null)
                continue;

            //pass to list
            GameObject container = new GameObject("Container");
            // Each log entry gets its own container GameObject created at runtime. The scroll list
            // receives this container, not the prefab copy itself.
            UIListItemContainer listItem = container.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;

            GameObject tmp = Instantiate(singleBattleLogLine) as GameObject;
            tmp.name = "Logline";

            listItem.MakeChild(tmp.gameObject);
            // The offset is set after MakeChild, so it is relative to the new container rather
            // than to the prefab's previous parent.
            tmp.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);

            UIButton uiBtn = tmp.GetComponent<UIButton>();

            // The prefab's button must have a child called LogText. Otherwise FindChild returns
            // null and the GetComponent call throws.
            SpriteText logString = uiBtn.transform.FindChild("LogText").GetComponent<SpriteText>();

            //text
            string bTimeString = string.Empty;
            // The thresholds treat battleTime as seconds: under 120 uses a fixed word, under an
            // hour shows minutes, under a day shows hours, and anything else shows days. For
            // example, 600 formats 600 / 60 = 10 into the minutes text. A negative value matches
            // no branch and leaves bTimeString empty.
            if (singleBattleLogData.battleTime >= 0 && singleBattleLogData.battleTime < 120)
            {
                bTimeString = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900013);
            }
            else if (singleBattleLogData.battleTime >= 120 && singleBattleLogData.battleTime < 3600)
            {
                bTimeString = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900014), (singleBattleLogData.battleTime / 60));
            }
            else if (singleBattleLogData.battleTime >= 3600 && singleBattleLogData.battleTime < 86400)
            {
                bTimeString = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900015), (singleBattleLogData.battleTime / 3600));
            }
            else if (singleBattleLogData.battleTime >= 86400)
            {
                bTimeString = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900016), (singleBattleLogData.battleTime / 86400));
            }

            string resultStr = string.Empty;
            string rankStr = string.Empty;

            if (singleBattleLogData.isSelfWinner == true)
            {
                resultStr = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900006);
            }
            else
            {
                resultStr = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900007);
            }

            // A rise or a fall both format selfNowRanking into their own word. No change uses a
            // plain word with no ranking in it.
            if (singleBattleLogData.rankChange > 0)
            {
                rankStr = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900010), singleBattleLogData.selfNowRanking);
            }
            else if (singleBattleLogData.rankChange < 0)
            {
                rankStr = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900009), singleBattleLogData.selfNowRanking);
            }
            else if (singleBattleLogData.rankChange == 0)
            {
                rankStr = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900008);
            }

            if (singleBattleLogData.attackerRoleId == 0)//self attack
            {
                // Both branches pass the same five arguments, and only the template word differs.
                // The colour codes make the time orange and the name light blue, then switch back
                // to orange. The fifth argument hands the template a green colour code to place
                // wherever it uses {4}.
                logString.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900005),
                                        GUIFontColor.Orange + bTimeString, GUIFontColor.LightBlue +
                                        singleBattleLogData.admiralName + GUIFontColor.Orange, resultStr, rankStr, GUIFontColor.PureGreen);
            }
            else
            {
                logString.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900004),
                                         GUIFontColor.Orange + bTimeString, GUIFontColor.LightBlue +
                                         singleBattleLogData.admiralName + GUIFontColor.Orange, resultStr, rankStr, GUIFontColor.PureGreen);
            }

            //pass to list using uiScrollList
            mScrollList.AddItem(listItem);
        }

        // Scrolls back to the first item after all lines have been appended.
        mScrollList.ScrollToItem(0, 0);
    }

    void OnClose(IUIObject obj)
    {
        Close();

        // The sound plays after Close, on every call.
        Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
    }
}
