/*
 * Loads the daily task list from the child elements of an XML node in file order and looks up
 * entries by Task_Daily_ID. Load replaces the list's contents, GeTaskDailyObjectList exposes that
 * same list, and GetTaskID scans it.
 */
using System;
using System.Collections.Generic;
using System.Security;
public class TaskDailyConfig : ConfigBase
{
    #region Properties

    /// <summary>
    /// Despite the Dic suffix this is a List, so lookups are linear and entries with the same
    /// Task_Daily_ID can coexist.
    /// </summary>
    protected List <TaskDailyObject> _mTaskDailyObjectDic = new List<TaskDailyObject>();
	#endregion

	public class TaskDailyObject
	{
        public int Task_Daily_ID;
        public int Name;
        public int Des;
        public string Task_Icon;
        public int Task_Type;
        public int Task_Num;
        public int Reward_Money_Base;
        public int Reward_Exp_Base;
        public int Reward_Oil;
        public int Consume_Ingot;
        public int Task_Weights;
        public int Task_Order_By;
        public int Is_Valid;
	}

    public TaskDailyConfig()
    {
    }

    public override bool Load(SecurityElement element)
    {
        if (element.Children != null)
        {
            // The list is cleared only once children are known to exist. A call with a childless
            // node returns false and leaves the earlier contents in place.
            _mTaskDailyObjectDic.Clear();
            foreach (SecurityElement childEle in element.Children)
            {
                //初始化数值
                TaskDailyObject tmpObj = new TaskDailyObject();

                tmpObj.Task_Daily_ID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Task_Daily_ID"), string.Empty), -1);
                tmpObj.Name = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Name"), string.Empty), -1);
                tmpObj.Des = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Des"), string.Empty), -1);
                tmpObj.Task_Icon = StrParser.ParseStr(childEle.Attribute("Task_Icon"), string.Empty);
                tmpObj.Task_Type = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Task_Type"), string.Empty), -1);
                tmpObj.Task_Num = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Task_Num"), string.Empty), -1);
                tmpObj.Reward_Money_Base = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Reward_Money_Base"), string.Empty), -1);
                tmpObj.Reward_Exp_Base = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Reward_Exp_Base"), string.Empty), -1);
                tmpObj.Reward_Oil = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Reward_Oil"), string.Empty), -1);
                tmpObj.Consume_Ingot = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Consume_Ingot"), string.Empty), -1);
                tmpObj.Task_Weights = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Task_Weights"), string.Empty), -1);
                tmpObj.Task_Order_By = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Task_Order_By"), string.Empty), -1);
                tmpObj.Is_Valid = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Is_Valid"), string.Empty), -1);

                // IDs 710000007 through 710000009, inclusive, are parsed but never added. Those
                // three entries are absent from the list, and GetTaskID returns null for them.
                if ((tmpObj.Task_Daily_ID >= 710000007) && (tmpObj.Task_Daily_ID <= 710000009))
                {

                }
                else
                {
                    _mTaskDailyObjectDic.Add(tmpObj);
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Always returns true and hands out the live list. A later Load that clears it is visible
    /// through any reference a caller kept.
    /// </summary>
    public bool GeTaskDailyObjectList(out List<TaskDailyObject> mTaskDailyObjectDic)
    {
        mTaskDailyObjectDic = _mTaskDailyObjectDic;
        return true;
    }

    /// <summary>
    /// Scans in file order: with duplicate IDs the first one wins, and an ID that is not present
    /// returns null rather than failing.
    /// </summary>
    public TaskDailyObject GetTaskID(int taskID)
    { 
        for(int Index = 0; Index<_mTaskDailyObjectDic.Count; Index++)
        {
            if(taskID == _mTaskDailyObjectDic[Index].Task_Daily_ID)
            {
                return _mTaskDailyObjectDic[Index];
            }
        }

        return null;
    }
}
