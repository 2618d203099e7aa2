/*
 * Counts down a reinforcement cooldown held in milliseconds in coolingEndTime and pushes the
 * remaining time to the GUIReinforce window, when it is open, and to the Qianghua function button
 * on GUIMainTank. TimerStart subscribes once to the focus event and starts a repeating one-second
 * TimerTickNotify. Each tick subtracts 1000 ms and calls TimerEnd once the cooldown reaches zero.
 * TimerEnd stops the repetition, clears isBang and resets the button state. Callers set
 * coolingEndTime before starting the timer, and UpdateCDTime restarts it when time remains but no
 * countdown is running.
 */
using System;
using UnityEngine;
namespace Games
{
    /// <summary> GUI里用到的数据，为了不在GUIMainTank里每次都查询 </summary>
    public class ReinForceManager : MonoBehaviour
    {
        // 冷却剩余时间  毫秒
        [HideInInspector] public long coolingEndTime = 0;

        //是否处于爆炸亢奋状态
        [HideInInspector] public bool isBang;

        // 是否开始计时了
        [HideInInspector] public bool isTimeGoing;

        // 当前选中需要强化的战舰ID
        [HideInInspector] public int mCurrSelectWarshipID;

        // 当前选中需要强化的装备ID
        [HideInInspector] public int mCurrSelectItemID;

        // 当前强化界面是否打开
        [HideInInspector] public bool isGUIReinForceVisible;

        // 焦点事件订阅，只订阅一次
        private ISubscriber mFocusSubscriber;

        void Awake()
        {
            // Both selection IDs start at -1000 until a real ID is stored.
            mCurrSelectWarshipID = -1000;
            mCurrSelectItemID = -1000;
            isGUIReinForceVisible = false;
            isTimeGoing = false;
        }

        /// <summary>  计时开始  </summary>
        public void TimerStart()
        {
            RegisterMonoEventChange();
            isTimeGoing = true;
            // The first call comes without delay, so the first 1000 ms is subtracted as soon as
            // the timer starts; UpdateCDTime only calls this method while isTimeGoing is false.
            InvokeRepeating("TimerTickNotify", 0, 1f); 

            if (Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIReinforce>() != null && isGUIReinForceVisible)
            {
                Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIReinforce>().BtnReinForceUpdate();
            }

            if (Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>() != null)
            {
            }
        }
        /// <summary>  计时结束  </summary>
        public void TimerEnd()
        {
            isTimeGoing = false;
            // With no arguments, CancelInvoke stops every pending Invoke on this component, which
            // includes the repeating TimerTickNotify.
            CancelInvoke();
            if (isBang) isBang = false;

            // 在强化主界面时需要处理 动态按钮状态
            if (Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIReinforce>() != null && isGUIReinForceVisible)
            {
                Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIReinforce>().BtnReinForceUpdate();
            }

            if (Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>() != null)
            {
                GUIMainTank.FunctionButtonData fbd = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>().GetFunctionBtnData(GUIMainTank.EFunctionButtonType.Qianghua);
                if (fbd != null)
                {
                    // The button type is set back to Qianghua before its animation replays and its
                    // dot and countdown text are hidden.
                    fbd.functionBtnType = GUIMainTank.EFunctionButtonType.Qianghua;
                    fbd.PlayAnimation();
                    fbd.SetDotVisible(false);
                    fbd.SetTextVisible(false);
                }
            }
        }
        /// <summary>  计时每秒通知  </summary>
        public void TimerTickNotify()
        {
            if (!isTimeGoing)
            {
                 return;
            }
            // Example: 2500 ms gives 1500 ("00:01"), then 500 ("00:00"), then -500, which is
            // clamped to 0 and ends the timer on the third tick.
            coolingEndTime -= 1000;
            if (coolingEndTime <= 0)
            {
                coolingEndTime = 0;
                isTimeGoing = false;
            }         
            if (Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIReinforce>() != null && isGUIReinForceVisible)
            {
                Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIReinforce>().UpdateCDTime();
            }
            if (Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>() != null)
            {
                GUIMainTank.FunctionButtonData fbd = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>().
                    GetFunctionBtnData(GUIMainTank.EFunctionButtonType.Qianghua);
                if (fbd != null)
                {
                    fbd.text.Text = ConvertTime(false);
                }
            }
            // TimerEnd runs only after both displays are refreshed, so the last countdown text is
            // written before the button is reset.
            if (!isTimeGoing)
            {
                TimerEnd();
            }
        }
        /// <summary>  时间转字符串  33:33 33分钟33秒  </summary>
        public string ConvertTime(bool isInReinforce = true)
        {
            long tempTime = coolingEndTime;
            // A negative value returns null, while exactly 0 formats as "00:00".
            if (tempTime < 0) return null;
            // Integer division truncates, so 125500 ms gives 125 s, which is 2 minutes and 5
            // seconds and prints as "02:05"; minutes above 99 print every digit.
            long timeSec = (tempTime / 1000);
            long minute = (timeSec / 60);
            long sec = (timeSec - (minute * 60));
            if (isInReinforce)
            {
                // Inside the reinforce screen, the mm:ss text is placed into the format string
                // that the data table returns for word 21900047.
                return string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900047),
                (minute > 9 ? minute + string.Empty : "0" + minute) + ":" + (sec > 9 ? sec + string.Empty : "0" + sec));
            }
            else
            {
                return (minute > 9 ? minute + string.Empty : "0" + minute) + ":" + (sec > 9 ? sec + string.Empty : "0" + sec);
            }
        }



        /// <summary>  订阅焦点事件  离开游戏期间经过的时间从冷却时间中扣除  </summary>
        private void RegisterMonoEventChange()
        {
            // The guard keeps repeated TimerStart calls from adding a second handler.
            if (mFocusSubscriber != null) return;
            ISubscriber s = EventManager.Subscribe(MonoEventPublisher.NAME 
                + ":" + MonoEventPublisher.MONO_FOCUS);
            mFocusSubscriber = s;
            s.Handler = (args) =>
            {
                bool focusIn = (bool)args[0];
                // args[1] must be a boxed long, the time spent away, and it is removed from the
                // remaining cooldown.
                long delta = (long)args[1];
                coolingEndTime -= delta;
                // Ending here stops the countdown at once instead of waiting for the next tick; a
                // result of exactly 0 is left for the next tick to finish.
                if (coolingEndTime < 0)
                {
                    coolingEndTime = 0;
                    TimerEnd();
                }
            };
        }
        /// <summary> 界面切换时需要更新倒计时 </summary>
        public void UpdateCDTime()
        {
            // Restarts the countdown after a screen switch only when cooldown time remains and no
            // timer is already running.
            if (coolingEndTime > 0 && !isTimeGoing)
            {
                TimerStart();
            }
        }
    }
}
