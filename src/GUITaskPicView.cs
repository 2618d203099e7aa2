/*
 * Shows a popup that destroys itself: InitializeGUI starts a countdown from mLeaveTime, Update
 * lowers it each frame and destroys the gameObject once it reaches zero, and UpdateData restarts
 * the countdown while ignoring its talk argument.
 */
using UnityEngine;

public class GUITaskPicView : GUIWindow
{
    #region Attributes

    /// <summary>
    /// Seconds left before self-destruction; 0 or below means no countdown is running.
    /// </summary>
    private float time = 0;

    // GUI窗口显示停留时间
    public float mLeaveTime = 3f;
    #endregion

    #region Mothord

    /// <summary>
    /// GUI窗口自销毁
    /// </summary>
    /// <returns>void</returns>
    void Update()
    {
        // If mLeaveTime is 0 or less, the countdown never starts and the window is never destroyed
        // here.
        if (time > 0)
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                Object.Destroy(gameObject);
            }
        }
    }

    public override void InitializeGUI()
    {
        if (_mIsLoaded)
        {
            return;
        }

        _mIsLoaded = true;

        gameObject.transform.parent = Globals.Instance.MGUIManager.MGUICamera.transform;
        gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);

        GUILevel = 14;

        // 时间赋值
        time = mLeaveTime;
    }

    /// <summary>
    /// 重置窗口显示停留时间
    /// </summary>
    /// <returns>void</returns>
    public void UpdateData(TaskTalksIDConfig.TaskTalksIDObject talkObject)
    {
        time = mLeaveTime;
    }

    #endregion
}
