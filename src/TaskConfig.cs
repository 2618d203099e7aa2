/*
 * Builds a table of task records from the child elements of an XML config node, keyed by each
 * record's Task_ID. Load walks every child, copies each listed attribute into a new TaskObject,
 * shifts some text IDs for one camp, and stores the record. GeTaskObjectList then hands callers
 * that same dictionary. Load reads the player's camp from the global game data while it runs, so
 * that data has to be in place before Load is called.
 */
using System.Collections.Generic;
using System.Security;

public class TaskConfig : ConfigBase
{
    #region Properties

    /// <summary>
    /// Maps Task_ID to its record. Only Load fills it and nothing clears it, so calling Load twice
    /// merges both node sets, and later records replace earlier ones that share a Task_ID.
    /// </summary>
    protected Dictionary<int, TaskObject> _mTaskObjectDic = new Dictionary <int, TaskObject>();
	#endregion

	/// <summary>
	/// One row of the task table: plain public fields, all ints except Date, each filled from the
	/// XML attribute of the same name.
	/// </summary>
	public class TaskObject
	{
        public int Task_ID;
        public int Sea_ID;
        public int Task_Category;
        public int Task_Type;
        public int Type;
        public int Accept_NPC_ID;
        public int Submit_NPC_ID;
        public int Name;
        public int Camp_Require;
        public int Level_Require;
        public int Before_Task_ID;
        public int Reward_Money;
        public int Reward_Exp;
        public int Reward_Feat;
        public int Reward_Technology;
        public int Reward_Contribution;
        public int Reward_Item_1_ID;
        public int Reward_Item_1_Num;
        public int Reward_Item_2_ID;
        public int Reward_Item_2_Num;
        public int Kill_NPC_ID;
        public int Kill_NPC_Num;
        public int Pass_Copy_ID;
        public int Arrival_Location_ID;
        public int Our_NPC_Fleet_ID;
        public int Enemy_NPC_Fleet_ID;
        public int Before_Task_Warn;
        public int Before_Task_Note;
        public int Before_Task_TalkID;
        public int Middle_Task_Warn;
        public int Middle_Task_Note;
        public int Middle_Task_TalkID;
        public int Accomplish_Task_Warn;
        public int Accomplish_Task_Note;
        public int Accomplish_Task_TalkID;
        public int Complete_Task_Warn;
        public int Complete_Task_Note;
        public int Complete_Task_TalkID;
        public int TargetID;
        public int Task_Note;
        public string Date; 
        public int Before_Task_SeaID;
        public int Accomplish_Task_SeaID;
        public int Complete_Task_SeaID;
        

	}

    public TaskConfig()
    {
    }

    /// <summary>
    /// Returns false only when the node has no children. Neither the node's tag nor any child's tag
    /// is checked, so every child element becomes a record.
    /// </summary>
    public override bool Load(SecurityElement element)
    {
        if (element.Children != null)
        {
            foreach (SecurityElement childEle in element.Children)
            {
                //初始化数值
                TaskObject tmpObj = new TaskObject();

                // Every numeric attribute goes through ParseStr with an empty-string fallback and
                // then ParseDecInt with -1 as its fallback. When an attribute is absent or not a
                // number, the stored value is whatever ParseDecInt returns for that case.
                tmpObj.Task_ID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Task_ID"), string.Empty), -1);
                tmpObj.Sea_ID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Sea_ID"), string.Empty), -1);
                tmpObj.Task_Category = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Task_Category"), string.Empty), -1);
                tmpObj.Task_Type = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Task_Type"), string.Empty), -1);
                tmpObj.Type = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Type"), string.Empty), -1);
                tmpObj.Accept_NPC_ID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Accept_NPC_ID"), string.Empty), -1);
                tmpObj.Submit_NPC_ID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Submit_NPC_ID"), string.Empty), -1);
                tmpObj.Name = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Name"), string.Empty), -1);
                tmpObj.Camp_Require = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Camp_Require"), string.Empty), -1);
                tmpObj.Level_Require = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Level_Require"), string.Empty), -1);
                tmpObj.Before_Task_ID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Before_Task_ID"), string.Empty), -1);
                tmpObj.Reward_Money = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Reward_Money"), string.Empty), -1);
                tmpObj.Reward_Exp = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Reward_Exp"), string.Empty), -1);
                tmpObj.Reward_Feat = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Reward_Feat"), string.Empty), -1);
                tmpObj.Reward_Technology = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Reward_Technology"), string.Empty), -1);
                tmpObj.Reward_Contribution = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Reward_Contribution"), string.Empty), -1);
                tmpObj.Reward_Item_1_ID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Reward_Item_1_ID"), string.Empty), -1);
                tmpObj.Reward_Item_1_Num = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Reward_Item_1_Num"), string.Empty), -1);
                tmpObj.Reward_Item_2_ID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Reward_Item_2_ID"), string.Empty), -1);
                tmpObj.Reward_Item_2_Num = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Reward_Item_2_Num"), string.Empty), -1);
                tmpObj.Kill_NPC_ID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Kill_NPC_ID"), string.Empty), -1);
                tmpObj.Kill_NPC_Num = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Kill_NPC_Num"), string.Empty), -1);
                tmpObj.Pass_Copy_ID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Pass_Copy_ID"), string.Empty), -1);
                tmpObj.Arrival_Location_ID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Arrival_Location_ID"), string.Empty), -1);
                tmpObj.Our_NPC_Fleet_ID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Our_NPC_Fleet_ID"), string.Empty), -1);
                tmpObj.Enemy_NPC_Fleet_ID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Enemy_NPC_Fleet_ID"), string.Empty), -1);
                tmpObj.Before_Task_Warn = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Before_Task_Warn"), string.Empty), -1);
                tmpObj.Before_Task_Note = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Before_Task_Note"), string.Empty), -1);
                tmpObj.Before_Task_TalkID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Before_Task_TalkID"), string.Empty), -1);
                tmpObj.Middle_Task_Warn = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Middle_Task_Warn"), string.Empty), -1);
                tmpObj.Middle_Task_Note = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Middle_Task_Note"), string.Empty), -1);
                tmpObj.Middle_Task_TalkID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Middle_Task_TalkID"), string.Empty), -1);
                tmpObj.Accomplish_Task_Warn = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Accomplish_Task_Warn"), string.Empty), -1);
                tmpObj.Accomplish_Task_Note = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Accomplish_Task_Note"), string.Empty), -1);
                tmpObj.Accomplish_Task_TalkID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Accomplish_Task_TalkID"), string.Empty), -1);
                tmpObj.Complete_Task_Warn = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Complete_Task_Warn"), string.Empty), -1);
                tmpObj.Complete_Task_Note = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Complete_Task_Note"), string.Empty), -1);
                tmpObj.Complete_Task_TalkID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Complete_Task_TalkID"), string.Empty), -1);
                tmpObj.TargetID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("TargetID"), string.Empty), -1);
                tmpObj.Task_Note = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Task_Note"), string.Empty), -1);
                // Date skips the integer step and is kept as the raw attribute string.
                tmpObj.Date = StrParser.ParseStr(childEle.Attribute("Date"), string.Empty);

                tmpObj.Before_Task_SeaID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Before_Task_SeaID"), string.Empty), -1);
                tmpObj.Accomplish_Task_SeaID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Accomplish_Task_SeaID"), string.Empty), -1);
                tmpObj.Complete_Task_SeaID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Complete_Task_SeaID"), string.Empty), -1);
                // The camp is checked once per record against live actor data. The offsets below
                // therefore depend on the camp at load time, not at lookup time, and a later camp
                // change does not re-adjust records already loaded.
                if (Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.CampID == CampType.AXIS_POWSERS)
                {
                    // Only records with Type 3 are changed, and only Name, Before_Task_Warn,
                    // Middle_Task_Warn and Complete_Task_Warn are shifted. The Accomplish and Note
                    // fields keep their file values.
                    if (tmpObj.Type == 3)
                    {
                        // The fixed offset of 100000000 is added to the parsed value. A Name of 12
                        // becomes 100000012, and a field whose parsed value is -1 becomes
                        // 99999999, so it no longer reads as negative.
                        tmpObj.Name += 100000000;
                        tmpObj.Before_Task_Warn += 100000000;
                        tmpObj.Middle_Task_Warn += 100000000;
                        tmpObj.Complete_Task_Warn += 100000000;
                    }
                }
                // Assigning through the indexer instead of Add means a repeated Task_ID overwrites
                // the earlier record rather than throwing. Records whose Task_ID parsed to the
                // same fallback value all share one key.
                _mTaskObjectDic[tmpObj.Task_ID] = tmpObj;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Always returns true and passes out the live dictionary itself, not a copy, so any change a
    /// caller makes to it is seen by every later caller.
    /// </summary>
    public bool GeTaskObjectList(out Dictionary<int, TaskObject> mTaskObjectDic)
    {
        mTaskObjectDic = _mTaskObjectDic;
        return true;
    }
}
