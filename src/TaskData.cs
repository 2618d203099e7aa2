using UnityEngine;

/// <summary>
/// 任务数据(Task.config)
/// </summary>
public class TaskData
{
    /// <summary>
    /// 任务ID
    /// </summary>
    public int Task_ID;
    /// <summary>
    /// 剿杀任务已杀数量
    /// </summary>
    public int KilledPNCNum;
    /// <summary>
    /// PNC舰船是否杀完
    /// </summary>
    public bool IsPass;
    /// <summary>
    /// 任务是否已到达目的地
    /// </summary>
    public bool IsArrival;
    /// <summary>
    /// 任务是否完成
    /// </summary>
    public bool TaskIsCompleted;
    /// <summary>
    /// 任务是否已经完成战前对话
    /// </summary>
    public bool IsCompletedMidTalk;
    /// <summary>
    /// 任务是否已经完成战后对话
    /// </summary>
    public bool IsCompletedAccomplishTalk;

    /// <summary>
    /// Talk progress starts at BEFORE for a newly created task.
    /// </summary>
    public TALKSTATE State = TALKSTATE.BEFORE;
    public int KillCacheNum = 0;
    //接受次数
    public string AcceptNum = "";

    /// <summary>
    /// 任务是否是日常任务
    /// </summary>
    public bool IsTaskDaily = false;
}
