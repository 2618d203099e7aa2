/*
 * Drives a daily-task wheel window: it labels one icon per configured daily task, lets the player
 * request a random task from the server, spins a pointer with iTween while flashing random icons,
 * then highlights the icon whose stored task id matches the current daily task. All state comes
 * from the shared TaskDailyData held by the task manager, and UpdateData re-reads it into the
 * pointer angle, button visibility and texts. The Start, Immediately, Give up and Complete buttons
 * either send a request or open a dialog. OnRotateComplete ends a spin, shows any rewards and
 * resets the shared task data. DrawDial and DrawFanshaped can build the wheel as a mesh of
 * 3.6-degree sectors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 每日任务GUI
/// </summary>
public class GUITaskDaily : GUIWindowForm
{
    /// <summary>
    /// Icon i is paired with entry i of the daily-task config list, and after initialization each
    /// button's Data holds that entry's task id.
    /// </summary>
    public PackageItemIcon[] itemIconList;		// 图标列表

    /// <summary>
    /// Optional material for the sector meshes built by DrawFanshaped; when it is null the new
    /// MeshRenderer keeps its default material.
    /// </summary>
    public Material material;

    /// <summary>
    /// Parent for the "Dial" object that DrawDial builds.
    /// </summary>
    public GameObject mZhuanPan;
    /// <summary>
    /// Rotated about z by -mRandomPercent * 3.6 degrees, so one percent unit is 3.6 degrees and 100
    /// units is a full turn.
    /// </summary>
    public GameObject mPointerGo;				// 旋转

    public UIButton mStartButton;				// 开始按钮
    public SpriteText mTimesText;				// 剩余次数 
    public SpriteText mHeadText;				// 任务标题 
    public SpriteText mDescriptionText;			// 任务描述 
    public SpriteText mReWardText;				// 任务奖励
    public UIButton mImmediatelyCompletBtn;		// 立刻完成
    public UIButton mGaveUpBtn;					// 放弃
    public UIButton mCompletBtn;				// 任务完成

    /// <summary>
    /// How many random indices Update draws per flicker tick; with 1, a single icon lights at a
    /// time, or none if the drawn index is past the end of itemIconList.
    /// </summary>
    private int randomNum = 1;
    /// <summary>
    /// Same object as Globals.Instance.MTaskManager.mTaskDailyData, so changes made through that
    /// path, as OnRotateComplete does, are seen here on the next UpdateData.
    /// </summary>
    private TaskDailyData mTaskDailyData;		// 每日任务数据
    /// <summary>
    /// Set by StartRotatePointer and cleared by OnRotateComplete. While true, Update flashes icons,
    /// and both StartRandom and DestroyThisView return early.
    /// </summary>
    private bool mIsRotIng;						// 指针是否正在旋转	

    /// <summary>
    /// Current wait in seconds between flicker ticks, recomputed every frame from needRandomTime.
    /// </summary>
    private float randomDelta;
    /// <summary>
    /// Seconds since the last flicker tick.
    /// </summary>
    private float randomTime;
    /// <summary>
    /// Task id copied while tagging the description text; used when a clicked colour-tag collider
    /// has no GameData.
    /// </summary>
    private int tempTaskID;
    /// <summary>
    /// Countdown seeded with the spin duration in StartRotatePointer; Update lowers it at twice
    /// real time.
    /// </summary>
    private float needRandomTime;

    #region Initialize

    /// <summary>
    /// 初始化
    /// </summary>
    /// <returns>void</returns>
    public override void InitializeGUI()
    {		
        // Only the first call on an instance does the setup, so delegates are never registered
        // twice.
        if (_mIsLoaded)
        {
            return;
        }

        _mIsLoaded = true;

        gameObject.transform.parent = Globals.Instance.MGUIManager.MGUICamera.transform;
        gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);

        GUILevel = 19;

        // Read before the button texts below, because those look up word ids held in the daily
        // data.
        mTaskDailyData = Globals.Instance.MTaskManager.mTaskDailyData;
		
		// The close button must exist at this child path; it routes to DestroyThisView, which
		// ignores clicks during a spin.
		UIButton b = transform.FindChild("FormRoot/UICloseBtn").GetComponent<UIButton>();
		b.SetValueChangedDelegate(HideThisView);
		
        if (mStartButton != null)
        {
            mStartButton.SetValueChangedDelegate(StartRandom);
        }

        if (mImmediatelyCompletBtn != null)
        {
            mImmediatelyCompletBtn.SetValueChangedDelegate(OnImmediatelyCompletBtn);
            mImmediatelyCompletBtn.Text = Globals.Instance.MDataTableManager.GetWordText(mTaskDailyData.mDefaultDesID8);
        }
		
        if (mGaveUpBtn != null)
        {
            mGaveUpBtn.SetValueChangedDelegate(OnGaveUpBtn);
            mGaveUpBtn.Text = Globals.Instance.MDataTableManager.GetWordText(mTaskDailyData.mDefaultDesID9);
        }
		
        if (mCompletBtn != null)
        {
            mCompletBtn.SetValueChangedDelegate(OnCompletBtn);
            mCompletBtn.Text = Globals.Instance.MDataTableManager.GetWordText(mTaskDailyData.mDefaultDesID10);
        }
		
		#region 图标

        // 图标初始化
        TaskDailyConfig taskDailyConfig = Globals.Instance.MDataTableManager.GetConfig<TaskDailyConfig>();
        // The config list is read by index in step with itemIconList, so it must hold at least
        // itemIconList.Length entries.
        List<TaskDailyConfig.TaskDailyObject> taskDailyCfglist;
        taskDailyConfig.GeTaskDailyObjectList(out taskDailyCfglist);

        for (int i = itemIconList.Length - 1; i >= 0; i--)
        {
            PackageItemIcon icon = itemIconList[i];

            // Every icon carries its task id, which RandomIcon1 casts to int; only the animation
            // waits on the sprite having it.
            if (icon.Icon.GetAnim(taskDailyCfglist[i].Task_Icon) != null)
            {
                icon.Icon.PlayAnim(taskDailyCfglist[i].Task_Icon);
            }
            icon.OwnBtn.Data = taskDailyCfglist[i].Task_Daily_ID;

            icon.Name.Text = Globals.Instance.MDataTableManager.GetWordText(taskDailyCfglist[i].Name);
            icon.Name.SetCharacterSize(16);
            icon.Count.Text = string.Empty;
        }

		#endregion

        // Runs after the loop, so every icon already carries its task id when RandomIcon1 compares
        // ids.
        SetRotatePointer();
    }
	
	/// <summary>
    /// 更新数据
    /// </summary>
    /// <returns>void</returns>
    public void UpdateData()
    {
        // Order: pointer angle first, then button states from mCurDailyState and mLeftTimes, then
        // texts for the current task id.
        ResetRotatePointer();
        
        SetTaskState();
        
        UpdateText();
    }

	#endregion
	
    #region Update

    private void Update()
    {
        if (mIsRotIng)
        {
            // Trace: StartRotatePointer sets needRandomTime to 2. After 0.5 s it is 1 and the tick
            // interval is (2 - 1) / 60, about 0.017 s; after 1 s it is 0 and the interval is 2 /
            // 60, about 0.033 s. The flashing therefore slows as the eased spin slows, and at the
            // very start the interval is 0, so a tick happens every frame.
            needRandomTime -= Time.deltaTime * 2;
            randomDelta = (2 - needRandomTime) / 60;
            randomTime += Time.deltaTime;
            if (randomTime > randomDelta)
            {
                randomTime = 0;
                List<int> list = new List<int>();
                for (int i = 0; i < randomNum; i++)
                {
                    // The integer Range excludes its upper bound, giving indices 0 to 17.
                    int tmp = UnityEngine.Random.Range(0, 18);
                    list.Add(tmp);
                }
                RandomIcon(list);
            }
        }
    }

    /// <summary>
    /// 根据索引列表 随机显示图标
    /// </summary>
    /// <returns>void</returns>
    public void RandomIcon(List<int> list)
    {
        // Counts how often each index was drawn; only presence is used below, so a duplicate still
        // lights its icon once.
        Dictionary<int, int> randomIdxList = new Dictionary<int, int>();
        for (int i = 0; i < list.Count; i++)
        {
            int index = list[i];
            if (randomIdxList.ContainsKey(index))
            {
                randomIdxList[index]++;
            }
            else
            {
                randomIdxList.Add(index, 1);
            }
        }

        // Every icon is cleared first so only the drawn indices stay lit; indices match the array
        // position, not the task id.
        for (int i = 0; i < itemIconList.Length; i++)
        {
            PackageItemIcon icon = itemIconList[i];
            icon.OwnBtn.Checked = false;
            icon.SetItemHighLight(false);
            if (randomIdxList.ContainsKey(i))
            {
                icon.OwnBtn.Checked = true;
                icon.SetItemHighLight(true, 1);
            }
        }
    }

    /// <summary>
    /// 风火轮停止转动后确认中奖的图标
    /// </summary>
    /// <param name="taskid"></param>
    public void RandomIcon1(int taskid)
    {
        for (int i = 0; i < itemIconList.Length; i++)
        {
            PackageItemIcon icon = itemIconList[i];
            icon.OwnBtn.Checked = false;
            icon.SetItemHighLight(false);

            // Unlike RandomIcon, this matches by the task id stored in Data; if no icon carries
            // taskid, every icon ends unlit.
            int curTaskId = (int)icon.OwnBtn.Data;
            if (curTaskId == taskid)
            {
                icon.OwnBtn.Checked = true;
                icon.SetItemHighLight(true, 1);
            }
        }
    }

    #endregion

    #region OnClick

    /// <summary>
    /// 描述点击事件
    /// </summary>
    /// <param name="sender"></param>
    /// <returns></returns>
    private void ColorTagColliderTestDelegate(SpriteText _text, SpriteText.TagColorCollider _collider)
    {
        // Colliders tagged in UpdateText carry the current task id; a collider without GameData
        // falls back to tempTaskID.
        int taskId = -1;
        if (_collider.GameData == null)
            taskId = tempTaskID;
        else
            taskId = (int)_collider.GameData;

        GUITaskTrack taskGui = Globals.Instance.MGUIManager.GetGUIWindow<GUITaskTrack>();
        // The task is handed over and this window closed only when a GUITaskTrack window exists;
        // DestroyThisView still does nothing mid-spin.
        if (taskGui != null)
        {
            taskGui.UnfinishTaskDoSameThing(taskId);
            DestroyThisView();
        }
    }
    #endregion

    #region SetState

    public void UpdateText()
    {
        TaskDailyConfig taskDailyCfg = Globals.Instance.MDataTableManager.GetConfig<TaskDailyConfig>();
        // When GetTaskID yields null for the current id, the else branch below shows the default
        // texts.
        TaskDailyConfig.TaskDailyObject taskObj = taskDailyCfg.GetTaskID(mTaskDailyData.mCurDailyTaskId);

        if (mTimesText != null)
        {
            mTimesText.Text = GUIFontColor.Orange + Globals.Instance.MDataTableManager.GetWordText(mTaskDailyData.mDefaultDesID1)
                + "  " + GUIFontColor.PureRed + mTaskDailyData.mLeftTimes;
        }

        if (taskObj != null)
        {
            if (mHeadText != null)
            {
                mHeadText.Text = GUIFontColor.Orange + Globals.Instance.MDataTableManager.GetWordText(taskObj.Name);
            }

            if (mDescriptionText != null)
            {
                // Colour-tag collider support and its click delegate are set up before Text is
                // assigned, and the collider list is read only after the assignment.
                mDescriptionText.m_hasColorTagCollider = true;
                mDescriptionText.GetTagColorCreateList().Add(GUIFontColor.ConvertColor(GUIFontColor.PureGreen));
                mDescriptionText.SetTagColorColliderDelegate(this.ColorTagColliderTestDelegate);
                mDescriptionText.Text = Globals.Instance.MDataTableManager.GetWordText(taskObj.Des);
                List<SpriteText.TagColorCollider> tagColorColliderList
                  = mDescriptionText.GetTagColorColliderList();
                // Every collider gets the current id, so clicking any tag goes to that task;
                // tempTaskID is only updated when the list has at least one collider.
                for (int index = 0; index < tagColorColliderList.Count; index++)
                {
                    tagColorColliderList[index].GameData = mTaskDailyData.mCurDailyTaskId;
                    tempTaskID = mTaskDailyData.mCurDailyTaskId;
                }


            }

            if (mReWardText != null)
            {
                // Example: with mCompletedNumber 5, rate is 1.5. Reward_Money_Base 100 at level 10
                // gives 100 * 10 * 1.5 = 1500 money, and Reward_Exp_Base 2 gives 2 * 10 * 10 * 1.5
                // = 300 exp. Money grows with level and exp with level squared, and the int casts
                // drop fractions.
                float rate = 1 + mTaskDailyData.mCompletedNumber * 0.1f;
                int rewardMoney = (int)(taskObj.Reward_Money_Base * Globals.Instance.MGameDataManager.MActorData.BasicData.Level * rate);
                int rewardExp = (int)(taskObj.Reward_Exp_Base * Globals.Instance.MGameDataManager.MActorData.BasicData.Level
                    * Globals.Instance.MGameDataManager.MActorData.BasicData.Level * rate);

                mReWardText.Text = GUIFontColor.White + Globals.Instance.MDataTableManager.GetWordText(mTaskDailyData.mDefaultDesID5)
                    + "\n" + GUIFontColor.Yellow + Globals.Instance.MDataTableManager.GetWordText(mTaskDailyData.mDefaultDesID6) + rewardMoney
                    + "  " + GUIFontColor.PureGreen + Globals.Instance.MDataTableManager.GetWordText(mTaskDailyData.mDefaultDesID7) + rewardExp;
            }
        }
        //  没有领取任务时显示的默认的描述
        else
        {
            if (mHeadText != null)
            {
                mHeadText.Text = GUIFontColor.Orange + Globals.Instance.MDataTableManager.GetWordText(mTaskDailyData.mDefaultDesID2);
            }

            if (mDescriptionText != null)
            {
                mDescriptionText.Text = GUIFontColor.White + Globals.Instance.MDataTableManager.GetWordText(mTaskDailyData.mDefaultDesID3);
            }

            if (mReWardText != null)
            {
                mReWardText.Text = string.Empty;
            }
        }
    }
	
	/// <summary>
    /// 更新任务状态
    /// </summary>
    /// <returns>void</returns>
    private void SetTaskState()
    {
        // 没有领取任务
        if (mTaskDailyData.mCurDailyState == TaskDailyData.DAILYTASKSTATE.NO)
        {
            // Unlike InitializeGUI, these buttons are used without null checks, so all four must
            // be assigned before UpdateData runs; a state other than the three handled leaves
            // visibility unchanged.
            mStartButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);		// 点击开始
            mImmediatelyCompletBtn.gameObject.SetActiveRecursively(false);      // 隐藏任务立刻完成
            mGaveUpBtn.gameObject.SetActiveRecursively(false);					// 隐藏任务放弃
            mCompletBtn.gameObject.SetActiveRecursively(false);					// 隐藏任务完成	
        }
        // 领取了任务
        else if (mTaskDailyData.mCurDailyState == TaskDailyData.DAILYTASKSTATE.ACCEPTED)
        {
            mStartButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);		// 不能点击
            mImmediatelyCompletBtn.gameObject.SetActiveRecursively(true);		// 显示任务立刻完成
            mGaveUpBtn.gameObject.SetActiveRecursively(true);					// 显示任务放弃
            mCompletBtn.gameObject.SetActiveRecursively(false);					// 隐藏任务完成	
        }
        // 完成了任务
        else if (mTaskDailyData.mCurDailyState == TaskDailyData.DAILYTASKSTATE.CANCOMPLETE)
        {
            mStartButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);		// 不能点击
            mImmediatelyCompletBtn.gameObject.SetActiveRecursively(false);      // 隐藏任务立刻完成
            mGaveUpBtn.gameObject.SetActiveRecursively(false);					// 隐藏任务放弃
            mCompletBtn.gameObject.SetActiveRecursively(true);					// 显示任务完成	
        }

        //用完了该项内容次数
        if (mTaskDailyData.mLeftTimes <= 0)
        {
            // Runs after the state branches, so with no times left the Start button stays disabled
            // even in the NO state, which had just set it to NORMAL.
            mStartButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        }

    }

    #endregion

    #region ButtonClick
    /// <summary>
    /// 开始
    /// </summary>
    /// <param name="obj"></param>
    private void StartRandom(IUIObject obj)
    {
        // Clicks during a spin are ignored.
        if (mIsRotIng)
        {
            return;
        }
        UIButton button = (UIButton)obj;
        // Disabled at once so a second click cannot send another request; this handler does not
        // start the spin, and SetTaskState sets the button's state again on the next UpdateData.
        button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        NetSender.Instance.RequestTaskDailyGetRandom();

        Globals.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    /// <param name="obj"></param>
    private void HideThisView(IUIObject obj)
    {
        DestroyThisView();
    }
	
	/// <summary>
    /// 销毁该GUI窗口
    /// </summary>
    /// <returns>void</returns>
    private void DestroyThisView()
    {
        // Closing is refused while spinning, both from the close button and from a description-tag
        // click.
        if (mIsRotIng)
        {
            return;
        }

        this.Close(true);

        Globals.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
    }

    /// <summary>
    /// 打开对话框；当领取任务后 立刻完成任务（使用钻石）
    /// </summary>
    /// <param name="obj"></param>
    private void OnImmediatelyCompletBtn(IUIObject obj)
    {
        UIButton button = (UIButton)obj;
        Globals.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");

        TaskDailyConfig taskDailyCfg = Globals.Instance.MDataTableManager.GetConfig<TaskDailyConfig>();
        // Looks up the current task so its Consume_Ingot value can be passed to the dialog; this
        // handler sends no request itself, it only opens an OK/Cancel dialog of type
        // TASKDAILY_IMMEDIATELY.
        TaskDailyConfig.TaskDailyObject curTaskDailyObj = taskDailyCfg.GetTaskID(mTaskDailyData.mCurDailyTaskId);

        Globals.Instance.MGUIManager.CreateGUIDialog(
            delegate(GUIDialog gui)
            {
                gui.SetDialogType(EDialogType.TASKDAILY_IMMEDIATELY, curTaskDailyObj.Consume_Ingot);
            },
            EDialogStyle.DialogOkCancel, null);
    }

    /// <summary>
    /// 打开对话框；当领取任务后 放弃，弃重置这个人物
    /// </summary>
    /// <param name="obj"></param>
    private void OnGaveUpBtn(IUIObject obj)
    {
        UIButton button = (UIButton)obj;
        Globals.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");

        // Same dialog pattern as the immediate-complete button, with type TASKDAILY_GAVEUP and an
        // empty parameter.
        Globals.Instance.MGUIManager.CreateGUIDialog(
            delegate(GUIDialog gui)
            {
                gui.SetDialogType(EDialogType.TASKDAILY_GAVEUP, string.Empty);
            },
            EDialogStyle.DialogOkCancel, null);

    }

    /// <summary>
    /// 打开对话框；完成任务后 完成
    /// </summary>
    /// <param name="obj"></param>
    private void OnCompletBtn(IUIObject obj)
    {
        UIButton button = (UIButton)obj;
        Globals.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");

        // No dialog here: the completion request for the current task id is sent straight away.
        NetSender.Instance.RequestTaskDailyComplete(mTaskDailyData.mCurDailyTaskId);
    }
    #endregion

    #region 风火轮

    /// <summary>
    /// 重置指针
    /// </summary>
    /// <returns>void</returns>
    public void ResetRotatePointer()
    {
        // 在转的时候后台如果有数据变化
        // 设置轮盘角度是从0度开始的  存储是从右边0度 顺时针为负数所以取负 
        if (mTaskDailyData.mRandomPercent == 0)
        {
            // Acts only when the stored percent is 0, so the angle set is always 0 and the pointer
            // snaps back to its start; any other value leaves the pointer where it is.
            Vector3 rotation1 = new Vector3(0, 0, -mTaskDailyData.mRandomPercent * 3.6f);
            mPointerGo.transform.localRotation = Quaternion.Euler(rotation1);
        }
    }

    /// <summary>
    /// 设置指针
    /// </summary>
    /// <returns>void</returns>
    public void SetRotatePointer()
    {
        // Places the pointer directly, without animation: a percent of 25 gives -90 degrees, a
        // quarter turn clockwise.
        Vector3 rotation1 = new Vector3(0, 0, -mTaskDailyData.mRandomPercent * 3.6f);
        mPointerGo.transform.localRotation = Quaternion.Euler(rotation1);

        List<int> list = new List<int>();
        TaskDailyConfig taskDailyConfig = Globals.Instance.MDataTableManager.GetConfig<TaskDailyConfig>();
        List<TaskDailyConfig.TaskDailyObject> taskDailyCfglist;
        taskDailyConfig.GeTaskDailyObjectList(out taskDailyCfglist);

        int tmpWeights = 0;
        int showId = 0;
        for (int i = 0; i < taskDailyCfglist.Count; i++)
        {
            tmpWeights += taskDailyCfglist[i].Task_Weights;
            if (tmpWeights >= mTaskDailyData.mRandomPercent)
            {
                showId = i;
                if (showId < 0)
                {
                    showId = 0;
                }
                break;
            }
        }

        list.Add(showId);

        RandomIcon1(mTaskDailyData.mCurDailyTaskId);
    }

    /// <summary>
    /// 开始转动轮盘
    /// </summary>
    /// <returns>void</returns>
    public void StartRotatePointer()
    {
        if (mPointerGo != null)
        {
            mIsRotIng = true;
            // Random.Range with ints excludes the maximum, so num is 1: one extra full turn and a
            // 2-second animation.
            int num = UnityEngine.Random.Range(1, 2); // 转的圈数
            // Example: mRandomPercent 25 gives -360 - 90 = -450 degrees. RotateAdd adds this to
            // the current rotation, so the pointer lands on the stored percent only when it starts
            // from 0.
            Vector3 rotation1 = new Vector3(0, 0, -num * 360 - mTaskDailyData.mRandomPercent * 3.6f); // 度数 从0到360每次转num个360度
            Hashtable ht = new Hashtable();
            ht.Add("time", num * 2); // 动画表现时间
            ht.Add("delay", 0.0f); // 延时
            ht.Add("amount", rotation1); // 度数
            // iTween calls OnRotateComplete by name on this gameObject with the value 0, so
            // taskindex is 0.
            ht.Add("onComplete", "OnRotateComplete");
            ht.Add("onCompleteParams", 0);
            ht.Add("onCompleteTarget", gameObject);
            ht.Add("easetype", iTween.EaseType.easeOutExpo);
            iTween.RotateAdd(mPointerGo, ht);

            // Seeds Update's flicker countdown with the same value as the "time" entry, so the
            // flicker slows over the length of the spin.
            needRandomTime = num * 2;
        }

    }

    /// <summary>
    /// 完成指针转动
    /// </summary>
    /// <param name="taskindex">任务表里编号</param>
    private void OnRotateComplete(int taskindex)
    {
        // Cleared first so Update stops flashing and closing or starting is allowed again.
        mIsRotIng = false;

        RandomIcon1(mTaskDailyData.mCurDailyTaskId);

        // mIsReward chooses between the reward effect with drop display and the plain effect.
        if (Globals.Instance.MTaskManager.mTaskDailyData.mIsReward == true)
        {
            // Inside the effect callback, each reward amount above 0 queues one text drop item,
            // then one GUISingleDrop window is opened to show the queue.
            Globals.Instance.M3DItemManager.PlayTaskEffect(false,
                delegate()
                {
                    if (Globals.Instance.MTaskManager.mTaskDailyData.mRewardExp > 0)
                    {
                        GUISingleDrop.DropItem item = new GUISingleDrop.DropItem();
                        item.type = GUISingleDrop.ItemType.ITEM_TEXT;
                        item.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.EXP) + Globals.Instance.MTaskManager.mTaskDailyData.mRewardExp;
                        GUISingleDrop.dropItemList.Add(item);
                    }

                    if (Globals.Instance.MTaskManager.mTaskDailyData.mRewardMoney > 0)
                    {
                        GUISingleDrop.DropItem item = new GUISingleDrop.DropItem();
                        item.type = GUISingleDrop.ItemType.ITEM_TEXT;
                        item.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.MONEY) + Globals.Instance.MTaskManager.mTaskDailyData.mRewardMoney;
                        GUISingleDrop.dropItemList.Add(item);
                    }

                    if (Globals.Instance.MTaskManager.mTaskDailyData.mRewardOil > 0)
                    {
                        GUISingleDrop.DropItem item = new GUISingleDrop.DropItem();
                        item.type = GUISingleDrop.ItemType.ITEM_TEXT;
                        item.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.OIL) + Globals.Instance.MTaskManager.mTaskDailyData.mRewardOil;
                        GUISingleDrop.dropItemList.Add(item);
                    }

                    //每日任务暂时奖励钻石
                    if (Globals.Instance.MTaskManager.mTaskDailyData.mRewardIngot > 0)
                    {
                        GUISingleDrop.DropItem item = new GUISingleDrop.DropItem();
                        item.type = GUISingleDrop.ItemType.ITEM_TEXT;
                        item.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.INGOT) 
                            + Globals.Instance.MTaskManager.mTaskDailyData.mRewardIngot;
                        GUISingleDrop.dropItemList.Add(item);

                        // A word-table text formatted with the ingot amount is shown as a green
                        // centre tip for 3 seconds.
                        String ingotString = String.Format(Globals.Instance.MDataTableManager.GetWordText(22100015),
                            Globals.Instance.MTaskManager.mTaskDailyData.mRewardIngot);
                        Globals.Instance.MGUIManager.ShowSimpleCenterTips(GUIFontColor.PureGreen + ingotString, 3f);
                    }

                    Globals.Instance.MGUIManager.CreateWindow<GUISingleDrop>(
                        delegate(GUISingleDrop gui)
                        {
                            gui.UpdateData();
                        }
                    );
                }
            );

            // 更新任务相关数据
            Globals.Instance.MGameDataManager.MActorData.NotifyWorthUpdate();
            // These resets run as soon as PlayTaskEffect returns, not inside its callback. With
            // state NO and id -1, the UpdateData call below shows the not-accepted buttons, and
            // the default texts when no config row has that id.
            Globals.Instance.MTaskManager.mTaskDailyData.mCurDailyTaskId = -1;      // 重置为-1
            Globals.Instance.MTaskManager.mTaskDailyData.mRandomPercent = 0;
            Globals.Instance.MTaskManager.mTaskDailyData.mCurDailyState = TaskDailyData.DAILYTASKSTATE.NO;
        }
        else
        {
            Globals.Instance.M3DItemManager.PlayTaskEffect(true,
                delegate()
                {
                    Debug.Log("SystemEffect play end~~~~~~~~~~~~~PlayTaskEffect true");
                }
            );
        }

        // Refreshes pointer, buttons and texts in both branches.
        UpdateData();

        Debug.Log("The mPointerGo Rotate completed!" + taskindex);
    }

    #endregion

    /// <summary>
    /// 绘制轮盘
    /// </summary>
    /// <returns>void</returns>
    private void DrawDial()
    {
        // Any object named "Dial" anywhere in the scene stops a rebuild, so the wheel is built at
        // most once while such an object exists.
        GameObject go = GameObject.Find("Dial");
        if (go != null)
        {
            return;
        }

        go = new GameObject("Dial");
        go.transform.parent = mZhuanPan.transform;
        go.transform.localPosition = new Vector3(0f, 0f, -0.1f);
        go.transform.localScale = new Vector3(1f, 1f, 1f);

        // One sector per dictionary entry; beginPercent and percent are in hundredths of a turn.
        foreach (int key in mTaskDailyData.mPercentageDic.Keys)
        {
            DrawFanshaped(go, mTaskDailyData.mPercentageDic[key].beginPercent, mTaskDailyData.mPercentageDic[key].percent, key);
        }
    }

    /// <summary>
    /// 绘制单个扇形
    /// </summary>
    /// <param name="go"></param>
    /// <param name="startpos"></param>
    /// <param name="percentage"></param>
    ///<param name="key"></param>
    private void DrawFanshaped(GameObject go, int startpos, int percentage, int key)
    {
        // Radius of the rim vertices in local units.
        float r = 246;
        // The name encodes key, start, size and truncated midpoint: key 3, start 20, size 10 gives
        // "fan3-20-10-25".
        GameObject fangroup = new GameObject("fan" + key + "-" + startpos + "-" + percentage + "-" + (int)((startpos + percentage / 2.0f) / 100.0f * 100));
        fangroup.transform.parent = go.transform;
        int layer = LayerMask.NameToLayer("GUI");
        fangroup.layer = layer;
        fangroup.transform.localPosition = new Vector3(0f, 0f, 0f);
        fangroup.transform.localScale = new Vector3(1f, 1f, 1f);

        fangroup.AddComponent<MeshFilter>();
        fangroup.AddComponent<MeshRenderer>();

        if (material != null)
        {
            fangroup.renderer.material = material;
        }
        fangroup.renderer.receiveShadows = false;
        fangroup.renderer.castShadows = false;

        MeshFilter curMesh = (MeshFilter)fangroup.GetComponent(typeof(MeshFilter));
        Mesh mesh = curMesh.mesh;
        // Three vertices per one-percent step; the extra three slots stay at the default zero
        // vector, so the mesh gets one zero-area triangle at the centre.
        Vector3[] vertices = new Vector3[percentage * 3 + 3];
        for (int i = startpos; i < startpos + percentage; i++)
        {
            vertices[3 * (i - startpos)] = new Vector3(0, 0, 0);
            // Sin for x and cos for y put 0 at the top and increase clockwise, each step spanning
            // 2π/100, or 3.6 degrees; for example i = 25 is (r, 0) on the right.
            vertices[3 * (i - startpos) + 1] = new Vector3(Mathf.Sin(i * Mathf.PI * 2 / 100), Mathf.Cos(i * Mathf.PI * 2 / 100), 0) * r;
            vertices[3 * (i - startpos) + 2] = new Vector3(Mathf.Sin((i + 1) * Mathf.PI * 2 / 100), Mathf.Cos((i + 1) * Mathf.PI * 2 / 100), 0) * r;
        }
        mesh.vertices = vertices;

        Vector2[] uvs = new Vector2[percentage * 3 + 3];
        for (int i = startpos; i < startpos + percentage; i++)
        {
            // All vertices of one sector share v = 1 - midpoint / 100 (start 20, size 10 gives
            // 0.75), so each sector samples one horizontal band of the texture, with u running 0,
            // 0.5, 1 across the centre and rim points.
            uvs[3 * (i - startpos)] = new Vector2(0, 1 - (startpos + percentage / 2.0f) / 100);
            uvs[3 * (i - startpos) + 1] = new Vector2(0.5f, 1 - (startpos + percentage / 2.0f) / 100);
            uvs[3 * (i - startpos) + 2] = new Vector2(1, 1 - (startpos + percentage / 2.0f) / 100);
        }
        mesh.uv = uvs;

        int[] triangles = new int[percentage * 3 + 3];
        // Indices run 0, 1, 2 and so on in order, so each vertex triple is its own triangle with
        // no shared vertices.
        for (int i = 0; i < percentage * 3+3; i++)
        {
            triangles[i] = i;
        }
        mesh.triangles = triangles;

    }
}
