/*
 * Holds the client's daily-task state: the current task ID and whether it is accepted or ready to
 * submit, a map of FanData percentage slices, remaining tries, rewards, and a set of default
 * description word IDs. It is a plain data holder with no methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskDailyData
{
    public struct FanData
    {
        public int beginPercent;
        public int percent;
        public int taskid;
    }
    public enum DAILYTASKSTATE
    {
        NO,
        ACCEPTED,//接受
        CANCOMPLETE,//可以提交
    }

    /// <summary>
    /// Starts at -1 with state NO before any task is assigned.
    /// </summary>
    public int mCurDailyTaskId = -1;
    public DAILYTASKSTATE mCurDailyState = DAILYTASKSTATE.NO;
    public Dictionary<int, FanData> mPercentageDic = new Dictionary<int, FanData>();
    public int mRandomPercent = 0;
    public int mLeftTimes = 10;
    public bool mIsReward = false;
    public int mCompletedNumber = 0;

    public int mRewardExp;
    public int mRewardMoney;
    public int mRewardOil;
    public int mRewardIngot;

    public int mDefaultDesID1 = 22100001;
    public int mDefaultDesID2 = 22100002;
    public int mDefaultDesID3 = 22100003;
    public int mDefaultDesID4 = 22100004;
    public int mDefaultDesID5 = 22100005;
    public int mDefaultDesID6 = 22100006;
    public int mDefaultDesID7 = 22100007;
    public int mDefaultDesID8 = 22100008;
    public int mDefaultDesID9 = 22100009;
    public int mDefaultDesID10 = 22100010;
    public int mDefaultDesID11 = 22100011;
    public int mDefaultDesID14 = 22100014;
}
