/*
 * Shows the arena top-ranking table. InitializeGUI runs once: it parents the window under the GUI
 * camera at local z 800, fills the title and column labels from the word table, wires the return
 * button to OnClose and finds the scroll list. UpdateData walks the actor's held ranking
 * dictionary. For the first 20 non-null values it yields, it copies the Tmp prefab into a new
 * container, fills in name, degree, ranking and a device icon, and adds the row to the scroll
 * list. UpdateData has no loaded check, so InitializeGUI must run first or mScrollList is still
 * null.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIArenaTop : GUIWindowForm
{
    private Transform _mRootTransform;

    private UIButton _mCloseBTN;
    private UIButton _mReturnBTN;

    public GameObject Tmp;

    public GameObject ItemContainerObject;

    private SpriteText mWindowTitle;
    private SpriteText mName;
    private SpriteText mLevel;
    private SpriteText mTop;

    private UIScrollList mScrollList;

    public GUIArenaTop()
    {
    }

    public override void InitializeGUI()
    {
        if (_mIsLoaded)
            return;

        _mIsLoaded = true;

        _mRootTransform = transform;

        _mRootTransform.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
        _mRootTransform.localPosition = new Vector3(0, 0, 800);

        mWindowTitle = _mRootTransform.FindChild("CustomRoot/WindowTitle").GetComponent<SpriteText>();
        mWindowTitle.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900036);

        mName = _mRootTransform.FindChild("CustomRoot/name").GetComponent<SpriteText>();
        mName.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900037);

        mLevel = _mRootTransform.FindChild("CustomRoot/level").GetComponent<SpriteText>();
        mLevel.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900038);

        mTop = _mRootTransform.FindChild("CustomRoot/Top").GetComponent<SpriteText>();
        mTop.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900039);

        _mReturnBTN = _mRootTransform.FindChild("CustomRoot/ReturnBtn").GetComponent<UIButton>();
        // The return button is the only control wired here, and it closes the window through
        // OnClose.
        _mReturnBTN.SetValueChangedDelegate(OnClose);

        mScrollList = _mRootTransform.FindChild("CustomRoot/TopList").GetComponent<UIScrollList>();

        GUILevel = 10;
    }

    public void UpdateData()
    {
        // num counts only the rows actually added. Null entries are skipped before the check, so
        // they do not use up one of the 20 slots.
        int num = 0;

        Dictionary<int, ArenaGeneralData>.ValueCollection mTopRankingList = Singleton<Globals>.Instance.MGameDataManager.MActorData.MHoldArenaRankingTopList.Values;

        foreach (ArenaGeneralData singleArenaGeneralData in mTopRankingList)
        {
            if (singleArenaGeneralData == null)
                continue;

            // Once 20 rows exist, the remaining entries are still enumerated but ignored. Which 20
            // are shown depends on the dictionary's enumeration order, not on the ranking value.
            if (num < 20)
            {   //only show top 20
                //pass to list
                GameObject container = new GameObject("Container");
                UIListItemContainer listItem = container.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;

                GameObject tmp = Instantiate(Tmp) as GameObject;
                tmp.name = "line";

                listItem.MakeChild(tmp.gameObject);
                tmp.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);

                UIButton uiBtn = tmp.GetComponent<UIButton>();

                SpriteText NameText = uiBtn.transform.FindChild("Name").GetComponent<SpriteText>();
                // The Name, level and Ranking children must exist under the prefab's button, or
                // the lookups throw.
                NameText.Text = singleArenaGeneralData.admiralName;

                SpriteText LevelText = uiBtn.transform.FindChild("level").GetComponent<SpriteText>();
                LevelText.Text = singleArenaGeneralData.admiralDegree.ToString();

                SpriteText Ranking = uiBtn.transform.FindChild("Ranking").GetComponent<SpriteText>();
                Ranking.Text = singleArenaGeneralData.ranking.ToString();

                PackedSprite deviceMode = uiBtn.transform.FindChild("DeviceModeIcon").GetComponent<PackedSprite>();
                // deviceModel 1 plays AppleIcon. Every other value, including 0 or an unexpected
                // number, plays AndroidIcon.
                if (singleArenaGeneralData.deviceModel == 1)
                {
                    deviceMode.PlayAnim("AppleIcon");
                }
                else
                {
                    deviceMode.PlayAnim("AndroidIcon");
                }


                //pass to list using uiScrollList
                mScrollList.AddItem(listItem);

                num++;
            }
        }

        // Resets the view to the first row after filling.
        mScrollList.ScrollToItem(0, 0);
    }

    void OnClose(IUIObject obj)
    {
        // Unlike the battle-log window, closing here plays no button sound.
        Close();
    }
}
