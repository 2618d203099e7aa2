/*
 * Runs a ship-blueprint engineer window on Unity and EZ GUI. UpdateData reads cached server
 * responses and rebuilds three things: a scroll list with one entry per engineer, a looping ticker
 * of other players' draw results, and the honour text. Update counts down each entry's cooldown
 * every frame and loops the ticker scroll. Clicking an entry either sends a draw request or opens
 * a confirmation dialog. UpadateEngineerData applies a draw response to the matching entry and
 * shows the won item, and its warship model if there is one, through Show3DTank, which hides by
 * moving to y = -2000 and shows at y = 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class GUIShipProduce : GUIWindowForm
{
    /// <summary>
    /// Page indicator buttons; OnScrollPos splits the 0..1 scroll range into one equal slice per
    /// button and selects the button whose slice holds the current position.
    /// </summary>
    public List<UIRadioBtn> PageList = new List<UIRadioBtn>();
    public Show3DTank mShow3DTank;
    public UIScrollList ShipList;
    public GameObject ContainerObj;
    public GameObject ArrowLeft;
    public GameObject ArrowRight;
    public UIScrollList TipsList;
    public GameObject TipsItemContainer;
    public SpriteText HonourTxt;
    /// <summary>
    /// If the ship list has more entries than this, the scroll callback is attached; otherwise the
    /// arrows and page buttons are hidden and never updated.
    /// </summary>
    public int CanShowItemMaxNum = 0;

    /// <summary>
    /// Seconds since the ticker scroll last restarted; starting at 10000 puts it past the (Count +
    /// 1) * 5 threshold on the first Update for any ticker shorter than 1999 rows, so scrolling
    /// restarts at once.
    /// </summary>
    private float mTipsTimeJiLu = 10000;
    private float mTipsScrollTimeDur = 10;

    private BlueprintConfig mBlueprintConfig;
    /// <summary>
    /// Latest cooldown response: its engineer list feeds the ship list and its player draw list
    /// feeds the ticker.
    /// </summary>
    private sg.Ship_Blueprint_Engineer_Get_Cd_Time_Res mServerDataCdTime;
    private sg.Ship_Blueprint_Engineer_Draw_Res mServerDataDraw;//制造的数据

	// Use this for initialization
	void Start ()
    {
        base.Start();
	}
	
    public override void InitializeGUI()
    {
        // Guard so repeated calls neither reparent the window again nor register the close
        // delegate a second time.
        if (_mIsLoaded)
        {
            return;
        }
        _mIsLoaded = true;

        // Parents the window to the GUI camera at z = 9 so it renders with the other GUI forms.
        this.transform.parent = Globals.Instance.MGUIManager.MGUICamera.transform;
        this.transform.localPosition = new Vector3(0, 0,9);

        GUILevel = 19;

        UIButton closeBtn = this.transform.FindChild("FormRoot/UICloseBtn").GetComponent<UIButton>();
        closeBtn.SetValueChangedDelegate(OnClose);

        // Loaded once and kept; UpdateShipList dereferences it, so InitializeGUI must run before
        // UpdateData.
        if (mBlueprintConfig == null)
        {
            mBlueprintConfig = Globals.Instance.MDataTableManager.GetConfig<BlueprintConfig>();
        }
    }

    /// <summary>
    /// 造船的
    /// </summary>
    private void UpdateShipList()
    {
        // Does nothing if the list or template is unassigned or no cooldown response has been read
        // yet.
        if (ShipList != null && ContainerObj != null && mServerDataCdTime != null)
        {
            // Clearing first keeps repeated UpdateData calls from stacking duplicate entries.
            ShipList.ClearList(true);
            for (int i = 0; i < mServerDataCdTime.shipBlueprintEngineerList.Count; i++)
            {
                sg.Ship_Blueprint_Engineer engineerData = mServerDataCdTime.shipBlueprintEngineerList[i];
                BlueprintConfig.ShipItem shipItem = mBlueprintConfig.GetShipItem(engineerData.shipBlueprintEngineerId);

                GameObject obj = Instantiate(ContainerObj) as GameObject;
                obj.name = "Container" + engineerData.shipBlueprintEngineerId;

                ShipProduceItemContainer container = obj.GetComponent(typeof(ShipProduceItemContainer)) as ShipProduceItemContainer;

                container.EngineerData = engineerData;

                if (container.Ships != null)
                {
                    container.Ships.PlayAnim(shipItem.Blueprint_Icon);
                }

                if (container.Effect != null)
                {
                    // Only the second entry (animation 1) and third entry (animation 0) get a
                    // looping effect; the other entries play none.
                    if (i == 1)
                    {
                        container.Effect.animations[1].loopCycles = -1;
                        container.Effect.PlayAnim(1);
                    }
                    else if (i == 2)
                    {
                        container.Effect.animations[0].loopCycles = -1;
                        container.Effect.PlayAnim(0);
                    }
                }

                if (container.ItemBtn != null)
                {
                    // Stores the container on the button so OnItemClick can get it back through
                    // the IEZDragDrop Data property.
                    container.ItemBtn.Data = container;
                    container.ItemBtn.SetValueChangedDelegate(OnItemClick);
                }
                if (container.EngineerNameTxt != null)
                {
                    container.EngineerNameTxt.Text = Globals.Instance.MDataTableManager.GetWordText(shipItem.Ship_Blueprint_Engineer_Name);
                }
                if (container.EngineerDesTxt != null)
                {
                    // The description text is a format string filled with the sum of the honour
                    // and ingot costs.
                    container.EngineerDesTxt.Text = string.Format(Globals.Instance.MDataTableManager.GetWordText(shipItem.Ship_Blueprint_Engineer_Des),(engineerData.consumeHonour + engineerData.consumeIngot));
                }
                if (container.EngineerTipsTxt != null)
                {
                    // Three tip states: a running cooldown shows the raw server value in cyan
                    // until Update rewrites it as a countdown, a free draw shows green text, and
                    // otherwise the tip is blank.
                    if (engineerData.cdTime > 0)
                    {
                        container.EngineerTipsTxt.seaColor = SeaClientColorType.cColorCyanBlue;
                        container.EngineerTipsTxt.Text = string.Format(Globals.Instance.MDataTableManager.GetWordText(24100033), engineerData.cdTime);
                    }
                    else
                    {
                        if (engineerData.hasFreeDraw)
                        {
                            container.EngineerTipsTxt.seaColor = SeaClientColorType.cColorGreenNew2;
                            container.EngineerTipsTxt.Text = Globals.Instance.MDataTableManager.GetWordText(24100032);
                        }
                        else
                        {
                            container.EngineerTipsTxt.Text = string.Empty;
                        }
                    }
                }

                // The server value is divided by 1000 to get the seconds that Update counts down
                // with Time.deltaTime; for example, 90000 becomes 90.
                container.cdTime = engineerData.cdTime / 1000;
                container.shipBlueprintEngineerId = engineerData.shipBlueprintEngineerId;
                container.hasFreeDraw = engineerData.hasFreeDraw;
                ShipList.AddItem(container);
            }

            // More entries than fit means the list can scroll, so the arrows and page buttons are
            // driven by OnScrollPos.
            if (ShipList.Count > CanShowItemMaxNum)
            {
                ShipList.SetScrollChangeDelegate(OnScrollPos);
            }
            else
            {
                if (ArrowLeft != null)
                {
                    ArrowLeft.gameObject.SetActiveRecursively(false );
                }
                if (ArrowRight != null)
                {
                    ArrowRight.gameObject.SetActiveRecursively(false);
                }

                for (int i = 0; i < PageList.Count; i++)
                {
                    (PageList[i]).gameObject.SetActiveRecursively(false);
                }
            }

            // Starts the list at its first entry after a rebuild.
            ShipList.ScrollToItem(0, 0);
        }
    }

    /// <summary>
    /// 战绩的
    /// </summary>
    private void UpdateTipsList()
    {
        if (TipsList != null && mServerDataCdTime != null)
        {
            TipsList.ClearList(true);
            ItemConfig itemConfig = Globals.Instance.MDataTableManager.GetConfig<ItemConfig>();
            // Builds Count + 2 rows, with a blank padding row at each end; for example, 3 draws
            // give 5 rows, and rows 1 to 3 show playerDrawInfoList[0] to [2].
            for (int i = 0; i < mServerDataCdTime.playerDrawInfoList.Count + 2; i++)
            {
                GameObject obj = Instantiate(TipsItemContainer) as GameObject;
                UIListItemContainer container = obj.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;
                SpriteText lable = obj.transform.FindChild("Lable").GetComponent<SpriteText>();
                if (i == 0 || i == mServerDataCdTime.playerDrawInfoList.Count + 1)
                {
                    // The wide blank string gives each padding row its width, so the ticker text
                    // can scroll fully in and out.
                    lable.Text = "                                                ";
                }
                else
                {
                    sg.Ship_Blueprint_Engineer_Get_Cd_Time_Res.Player_Draw_Info drawInfo = mServerDataCdTime.playerDrawInfoList[i - 1];
                    ItemConfig.ItemElement item = null;
                    itemConfig.GetItemElement(drawInfo.itemId, out item);
                    // If the item id is not found, the row keeps the label text of the template.
                    if (item != null)
                    {
                        // Word 24100034 takes two arguments: the player's name in its own colour
                        // and the item name in its rarity colour, each followed by a switch back
                        // to white.
                        lable.Text = string.Format(Globals.Instance.MDataTableManager.GetWordText(24100034), GUIFontColor.NewColor9H + drawInfo.admiralName + GUIFontColor.White, PackageUnit.GetItemDataNameColor(item.RarityLevel) + Globals.Instance.MDataTableManager.GetWordText(item.NameID) + GUIFontColor.White);
                    }
                }
                TipsList.AddItem(container);
            }

            // Resets to the top, then scrolls to the last row over Count * 5 seconds; for example,
            // 5 rows take 25 s, and Update restarts after (5 + 1) * 5 = 30 s, leaving a 5 s pause
            // at the end.
            if (TipsList.ScrollPosition != 0)
            {
                TipsList.ScrollPosition = 0;
            }

            TipsList.ScrollToItem(TipsList.Count - 1, TipsList.Count * 5, EZAnimation.EASING_TYPE.None);
        }
    }

    /// <summary>
    /// 玩家的
    /// </summary>
    private void UpdatePlayerData()
    {
        if (HonourTxt != null)
        {
            HonourTxt.Text = Globals.Instance.MDataTableManager.GetWordText(23600034) + ":" + Globals.Instance.MGameDataManager.MActorData.WealthData.HonourValue;
        }
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    public void Update()
    {
        base.Update();
        if (TipsList != null)
        {
            // Restarts the ticker scroll each time the timer passes (Count + 1) * 5 seconds, using
            // the same reset-then-scroll steps as UpdateTipsList.
            mTipsTimeJiLu += Time.deltaTime;
            if (mTipsTimeJiLu > ((TipsList.Count + 1) * 5))
            {
                mTipsTimeJiLu = 0;
                if (TipsList.ScrollPosition != 0)
                {
                    TipsList.ScrollPosition = 0;
                }
                TipsList.ScrollToItem(TipsList.Count - 1, TipsList.Count * 5, EZAnimation.EASING_TYPE.None);
            }
        }

        if (ShipList != null)
        {
            for (int i = 0; i < ShipList.Count; i++)
            {
                ShipProduceItemContainer containerTest = ShipList.GetItem(i) as ShipProduceItemContainer;
                if (containerTest != null)
                {
                    // Counts each entry down in seconds. On the frame the countdown reaches zero
                    // it requests fresh cooldown data for the current sea area. On later frames
                    // cdTime is no longer positive, so the request is sent only once per
                    // countdown.
                    if (containerTest.cdTime > 0)
                    {
                        containerTest.cdTime -= Time.deltaTime;

                        if (containerTest.EngineerTipsTxt != null)
                        {
                            if (containerTest.cdTime <= 0)
                            {
                                int seaareaId = Globals.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID;
                                NetSender.Instance.RequestShipBlueprintEngineerGetCdTime(seaareaId);
                            }
                            else
                            {
                                // Splits the remaining seconds; for example, 3725.4 gives hour 1,
                                // minute 2 (62.09 % 60) and second 5, which shows as 01:02:05.
                                int second = (int)(containerTest.cdTime % 60);
                                int minute = (int)(containerTest.cdTime/60 % 60);
                                int hour = (int)(containerTest.cdTime/3600);

                                string secondStr = string.Empty;
                                string minuteStr = string.Empty;
                                string hourStr = string.Empty;

                                // Minutes and seconds are always shown with two digits; the hour
                                // is left out when zero. For example, 3600 s shows as "01:00:00",
                                // and 65 s shows as ":01:05".
                                if (second >= 0)
                                {
                                    if (second < 10)
                                    {
                                        secondStr = ":0" + second;
                                    }
                                    else
                                    {
                                        secondStr = ":" + second;
                                    }
                                }

                                if (minute >= 0)
                                {
                                    if (minute < 10)
                                    {
                                        minuteStr = ":0" + minute;
                                    }
                                    else
                                    {
                                        minuteStr = ":" + minute;
                                    }
                                }

                                if (hour > 0)
                                {
                                    if (hour < 10)
                                    {
                                        hourStr = "0" + hour;
                                    }
                                    else
                                    {
                                        hourStr = string.Empty + hour;
                                    }
                                }
                                string timeStr = hourStr + minuteStr + secondStr;
                                containerTest.EngineerTipsTxt.seaColor = SeaClientColorType.cColorCyanBlue;
                                containerTest.EngineerTipsTxt.Text = string.Format(Globals.Instance.MDataTableManager.GetWordText(24100033), timeStr);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads both cached server responses, then rebuilds the ship list, honour text and ticker;
    /// needs InitializeGUI first because UpdateShipList uses mBlueprintConfig.
    /// </summary>
    public void UpdateData()
    {
        mServerDataCdTime = GameDataManager.GetServerData<sg.Ship_Blueprint_Engineer_Get_Cd_Time_Res>();
        mServerDataDraw = GameDataManager.GetServerData<sg.Ship_Blueprint_Engineer_Draw_Res>();
        UpdateShipList();
        UpdatePlayerData();
        UpdateTipsList();
    }

    /// <summary>
    /// Finds the ship list entry with the response's engineer id and copies over its new cooldown
    /// (milliseconds to seconds) and free-draw flag. It then shows the won item's name in its
    /// rarity colour on the Show3DTank panel. An unknown item id or warship id returns early,
    /// before the honour text is refreshed.
    /// </summary>
    public void UpadateEngineerData(sg.Ship_Blueprint_Engineer_Draw_Res serverData)
    {

        if (ShipList != null)
        {
            for (int i = 0; i < ShipList.Count; i++)
            {
                ShipProduceItemContainer container = ShipList.GetItem(i) as ShipProduceItemContainer;
                if (container != null)
                {
                    if (container.shipBlueprintEngineerId == serverData.shipBlueprintEngineer.shipBlueprintEngineerId)
                    {
                        container.cdTime = serverData.shipBlueprintEngineer.cdTime / 1000;
                        container.hasFreeDraw = serverData.shipBlueprintEngineer.hasFreeDraw;

                        ItemConfig iconfig = Globals.Instance.MDataTableManager.GetConfig<ItemConfig>();
                        ItemConfig.ItemElement itemEle = null;
                        iconfig.GetItemElement(serverData.itemId, out itemEle);
                        if (itemEle == null)
                        {
                            return;
                        }

                        string txx1 = Globals.Instance.MDataTableManager.GetWordText(21600079);
                        string txx2 = Globals.Instance.MDataTableManager.GetWordText(30000248);
                        string itemName = Globals.Instance.MDataTableManager.GetWordText(itemEle.NameID);
                        string txx = txx1 + PackageUnit.GetItemDataNameColor(itemEle.RarityLevel) + itemName + GUIFontColor.NewColorEnd +  txx2;

                        // SetLable also moves the panel to y = 0, making it visible even when no
                        // 3D model follows.
                        mShow3DTank.SetLable(txx);

                        if (!string.IsNullOrEmpty(itemEle.FormulaProduct))
                        {
                            // Strips the brackets and splits on commas, then reads the first field
                            // as the warship id; for example, "[1001,1]" becomes "1001,1", which
                            // gives 1001. int.Parse throws if that field is not numeric.
                            string[] reward = itemEle.FormulaProduct.Replace("]", string.Empty).Replace("[", string.Empty).Split(',');
                            int warshipId = int.Parse(reward[0]);

                            WarshipConfig dataConfig = Globals.Instance.MDataTableManager.GetConfig<WarshipConfig>();
                            WarshipConfig.WarshipObject wombo = null;
                            if (!dataConfig.GetWarshipElement(warshipId, out wombo))
                            {
                                return;
                            }
                            mShow3DTank.Set3DTank(wombo.WarshipIntactModel);
                        }
                    }
                }
            }
        }
        UpdatePlayerData();
    }

    /// <summary>
    /// Receives the scroll position in the 0..1 range; values outside it are ignored.
    /// </summary>
    void OnScrollPos(float currPos)
    {
        if (currPos < 0 || currPos > 1)
        {
            return;
        }

        if (ArrowLeft != null && ArrowRight != null)
        {
            int tCount = ShipList.Count;
            // Each entry covers 1 / Count of the range; for example, with 4 entries and currPos
            // 0.6, tempCurr is 2, so both arrows show. At 0 the right arrow hides, and at 0.75 or
            // more the left arrow hides.
            float per = 1.0f / tCount;
            int tempCurr = (int)(currPos / per);

            if (tempCurr < tCount - 1)
            {
                ArrowLeft.SetActiveRecursively(true);
            }
            else
            {
                ArrowLeft.SetActiveRecursively(false);
            }

            if (tempCurr > 0)
            {
                ArrowRight.SetActiveRecursively(true);
            }
            else
            {
                ArrowRight.SetActiveRecursively(false);
            }
        }

        int maxTempCount = PageList.Count;
        if (maxTempCount > 0)
        {
            float tempPer = 1.0f / maxTempCount;
            int tempX = (int)(currPos / tempPer);
            for (int i = 0; i < maxTempCount; i++)
            {
                UIRadioBtn tempBtn = PageList[i];
                if (tempX == i)
                {
                    tempBtn.SetState(GUIControlState.RADIO_BTN_TRUE);
                }
                else
                {
                    tempBtn.SetState(GUIControlState.RADIO_BTN_FALSE);
                }
            }
        }
    }

    void OnItemClick(IUIObject obj)
    {
        // Gets back the container stored on the button by UpdateShipList.
        ShipProduceItemContainer tContainer = (ShipProduceItemContainer)((IEZDragDrop)obj).Data;
        if (tContainer != null)
        {
            Debug.Log("------------------------shipBlueprintEngineerId- = " + tContainer.shipBlueprintEngineerId);
            Debug.Log("------------------------hasFreeDraw- = " + tContainer.hasFreeDraw);
            Debug.Log("------------------------cdTime- = " + tContainer.cdTime);

            // Draws directly only when the cooldown has finished and a free draw is flagged;
            // otherwise it opens an OK/Cancel dialog of type LANTU_SHIP with the entry's id,
            // description text and engineer data.
            if (tContainer.cdTime <= 0 && tContainer.hasFreeDraw == true)
            {
                NetSender.Instance.RequestShipBlueprintEngineerDraw(tContainer.shipBlueprintEngineerId, tContainer.EngineerData);
            }
            else
            {
                Globals.Instance.MGUIManager.CreateGUIDialog(gui =>
                {
                    gui.SetDialogType(EDialogType.LANTU_SHIP, new object[] { tContainer.shipBlueprintEngineerId, tContainer.EngineerDesTxt.Text, tContainer.EngineerData });
                }, EDialogStyle.DialogOkCancel);
            }
        }
    }

}

/// <summary>
/// One ship list entry. It holds the view references set on the prefab and the per-entry state that
/// UpdateShipList fills in. Update counts down cdTime, and UpadateEngineerData overwrites cdTime
/// after a draw.
/// </summary>
public class ShipProduceItemContainer : UIListItemContainer
{
    public PackedSprite Effect;
    public PackedSprite Ships;
    public UIButton ItemBtn;

    public SpriteText EngineerNameTxt;
    public SpriteText EngineerDesTxt;
    public SpriteText EngineerTipsTxt;

    /// <summary>
    /// Hidden from the Inspector because these are set at runtime from server data, not on the
    /// prefab.
    /// </summary>
    [HideInInspector]
    public int shipBlueprintEngineerId;
    [HideInInspector]
    public float cdTime;
    [HideInInspector]
    public bool hasFreeDraw;

    [HideInInspector]
    public sg.Ship_Blueprint_Engineer EngineerData;
}

/// <summary>
/// Reward panel. It hides by moving to y = -2000 and is shown by SetLable at y = 0. It can hold one
/// spawned model, which spins in Update and is destroyed when the OK button hides the panel.
/// </summary>
public class Show3DTank : MonoBehaviour
{
    public SpriteText lable;
    public UIButton okBtn;
    

    private GameObject tankObj;
    void Awake()
    {
        // Starts hidden off-screen; the OK handler moves the panel back to the same hidden
        // position.
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -2000, gameObject.transform.localPosition.z);
        okBtn.SetValueChangedDelegate((obj) =>
        {
            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -2000, gameObject.transform.localPosition.z);
            if (tankObj != null)
            {
                Destroy(tankObj);
            }
        });
	}

    void Update()
    {
        if (tankObj != null)
        {
            // Spins the model about its y axis at 10 degrees per second.
            float tMovedOffset = 10 * Time.deltaTime;
            Vector3 tmpV3 = new Vector3(0f, tankObj.transform.localRotation.eulerAngles.y + tMovedOffset, 0f);
            tankObj.transform.localRotation = Quaternion.Euler(tmpV3);
        }
    }

    public void SetLable(string txt)
    {
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 0, gameObject.transform.localPosition.z);
        lable.Text = txt;
    }

    /// <summary>
    /// Loads the prefab from a Resources path and parents it to the panel. The prefab's depth is
    /// chosen by screen height: up to 480 gives z 27, up to 600 gives 30, up to 800 gives 38, and
    /// anything taller gives 45. A 720-pixel screen therefore uses 38. Nothing happens if the
    /// prefab doesn't load.
    /// </summary>
    public void Set3DTank(string path)
    {
        GameObject tGameObject = Resources.Load(path) as GameObject;
        if (tGameObject != null)
        {
            tankObj = Instantiate(tGameObject) as GameObject;
            tankObj.transform.parent = this.transform;

            if (Screen.height <= 480)
            {
                tankObj.transform.localPosition = new Vector3(0f, -1022f, 27f);
            }
            else if (Screen.height <= 600)
            {
                tankObj.transform.localPosition = new Vector3(0f, -1022f, 30f);
            }
            else if (Screen.height <= 800)
            {
                tankObj.transform.localPosition = new Vector3(0f, -1022f, 38f);
            }
            else
            {
                tankObj.transform.localPosition = new Vector3(0f, -1022f, 45f);
            }

            Vector3 destV3 = new Vector3(0f, 0f, 0f);

            tankObj.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
            // Shows the model at half its prefab scale.
            tankObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

            // Disables the model's own animation, so the only motion is the spin that Update
            // applies.
            Animation anim = tankObj.GetComponentInChildren(typeof(Animation)) as Animation;
            anim.enabled = false;
        }
    }
}
