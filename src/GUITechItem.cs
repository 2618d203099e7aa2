/*
 * Item widget that shows a research countdown and a progress bar. SetLeftTime starts or stops the
 * countdown, and SetProgress seeds the points and the time window. Update gathers frame time and,
 * once more than a second has built up, lowers the remaining time and refreshes both displays.
 * When the countdown reaches zero, the tip is hidden and a recount is requested from the server.
 * An app-focus subscription deducts time spent in the background.
 */
using System;
using GameData;
using UnityEngine;
public class GUITechItem : MonoBehaviour
{

    private ISubscriber appFocusSub;

    private bool _IsShow = false;
    private float _LeftTime = 0;

    private int currPoints;
    private int nextLvlPoints;
    private float progStartTime;
    private float progEndTime;

    public SpriteText tipsText;
    public UIProgressBar progress;
    public SpriteText progressText;

    // Use this for initialization
    void Awake()
    {
        RegisterAppFocusSubscribes();
    }

    /// <summary>
    /// Shows the tip using whatever _LeftTime holds at start, which is zero if SetLeftTime has not
    /// run.
    /// </summary>
    private void Start()
    {
        tipsText.Text = string.Format(Globals.Instance.MDataTableManager.GetWordText(21700010), ConvertTime((int)_LeftTime));
    }

    /// <summary>
    /// 订阅该事件
    /// 以免 从后台切换过来　时间不对
    /// </summary>
    private void RegisterAppFocusSubscribes()
    {
        appFocusSub = EventManager.Subscribe(MonoEventPublisher.NAME + ":" + MonoEventPublisher.MONO_FOCUS);

        appFocusSub.Handler = (args) =>
        {
            bool isFocus = (bool)args[0];
            long offline = (long)args[1];
            if (isFocus)
            {
                // The offline span arrives in milliseconds. For example, 90000 ms takes 90 seconds
                // off the countdown and moves the progress start forward by 90 seconds.
                _LeftTime -= offline / 1000f;
                progStartTime += offline / 1000f;
                if (_IsShow)
                {
                    LeftTimeTick();
                    UpdateProgress();
                }
            }
        };
    }

    private float nextUpdateMsTime = 0;
    // Update is called once per frame
    void Update()
    {
        if (_IsShow)
        {
            // Despite its name, this accumulates seconds. It is cleared only in LeftTimeTick while
            // time remains. For example, frames of 0.4 s reach 1.2 s on the third frame, and 1.2 s
            // is subtracted.
            nextUpdateMsTime += Time.deltaTime;
            if (nextUpdateMsTime > 1f)
            {
                _LeftTime -= nextUpdateMsTime;
                LeftTimeTick();
                UpdateProgress();
            }
        }
    }

    private void LeftTimeTick()
    {
        // At zero the countdown stops, is clamped, and asks the server to recount.
        if (_LeftTime <= 0)
        {
            _IsShow = false;
            _LeftTime = 0;
            tipsText.Hide(true);
            NetSender.Instance.RequestTechnologyRecount();
        }
        else
        {
            string text = string.Format(Globals.Instance.MDataTableManager.GetWordText(21700010), ConvertTime((int)_LeftTime));
            tipsText.Text = text;
            nextUpdateMsTime = 0;
        }
    }

    float intervelTime = 10f;

    private void UpdateProgress()
    {
        // Span between the progress start and the projected end; zero or less shows a full bar.
        var passedTime = progEndTime - progStartTime;
        if (passedTime <= 0)
        {
            progress.Value = 1;
            progressText.Text = nextLvlPoints.ToString() + "/" + nextLvlPoints.ToString();
        }
        else
        {
            var currTime = Time.realtimeSinceStartup - progStartTime;
            // Adds one interval's worth of points per call. For example, with speed 3 and 13 s
            // elapsed it adds 30 points and moves the start back 3 s, so the leftover time counts
            // toward the next step.
            if (currTime >= intervelTime)
            {
                currPoints += (int)(Globals.Instance.MGameDataManager.techStudySpeed * intervelTime);
                progress.Value = (float)currPoints / (float)nextLvlPoints;
                progressText.Text = currPoints.ToString() + "/" + nextLvlPoints.ToString();

                progStartTime = Time.realtimeSinceStartup - (currTime - intervelTime);
            }
        }
    }

    /// <summary>
    /// 设置文本
    /// </summary>
    /// <param name="info">Info.</param>
    public void SetProgress(GameData.TechInfo info, TechnologyConfig.TechnologyObject nextObj)
    {
        currPoints = info.StudyPoints;
        nextLvlPoints = nextObj.ConsumeStudyPoints;
        progStartTime = Time.realtimeSinceStartup;
        // Projected finish time. For example, needing 900 more points at 3 per second puts the end
        // 300 s after now.
        progEndTime = progStartTime + (nextLvlPoints - currPoints) / Globals.Instance.MGameDataManager.techStudySpeed;
        progress.Value = (float)info.StudyPoints / (float)nextObj.ConsumeStudyPoints;
        // The point count is shown only while the tech is being researched or studied.
        if (info.IsResearch || info.IsStudy)
        {
            progressText.Hide(false);
            progressText.Text = info.StudyPoints.ToString() + "/" + nextObj.ConsumeStudyPoints.ToString();
        }
        else
        {
            progressText.Hide(true);
        }
    }

    /// <summary>
    /// 设置开关和时间
    /// </summary>
    /// <param name="isShow">If set to <c>true</c> is show.</param>
    /// <param name="leftTime">Left time.</param>
    public void SetLeftTime(bool isShow, int leftTime)
    {
        _IsShow = isShow;
        _LeftTime = leftTime;
        // Shows the tip but never hides it here; hiding happens in LeftTimeTick.
        if (isShow || _LeftTime > 0)
        {
            tipsText.Hide(false);
        }
    }

    /// <summary>
    /// Negative input gives "--:--:--". Hours are not capped, so 3725 gives 01:02:05 and 90000
    /// gives 25:00:00.
    /// </summary>
    private string ConvertTime(int leftTimeSecond)
    {
        if (leftTimeSecond < 0)
        {
            return "--:--:--";
        }

        int seconds = leftTimeSecond % 60;
        int tmp = leftTimeSecond / 60;
        int minutes = tmp % 60;
        int hours = tmp / 60;

        System.Text.StringBuilder strbd = new System.Text.StringBuilder();
        strbd.AppendFormat("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
        return strbd.ToString();
    }
}
