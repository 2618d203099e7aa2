/*
 * Loads talk sequences: each child maps its TalkID to an ordered list of speaker entries built
 * from numbered attribute groups.
 */
using System.Collections.Generic;
using System.Security;

public class TaskTalksIDConfig : ConfigBase
{
    #region Properties

    public class TaskTalksIDObject
    {
        public int Type;
        public string Icon;
        public int DialogID;
    }
    protected Dictionary<int, List <TaskTalksIDObject>> _mTaskTalksIDDic = new Dictionary<int, List <TaskTalksIDObject>>();
    #endregion
    public TaskTalksIDConfig()
    {
    }

    public override bool Load(SecurityElement element)
    {
        if (element.Children != null)
        {
            foreach (SecurityElement childEle in element.Children)
            {
                int key = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("TalkID"), string.Empty), -1);

                List<TaskTalksIDObject> _mTTaskTalksIDObject = new List<TaskTalksIDObject>();

                // Index runs from 1 to 10, reading TypeN, IconN and DialogN on each pass. An entry
                // is kept only when its DialogID is above 0, so gaps are dropped and order is
                // kept. For example, Dialog1=5, Dialog2 absent and Dialog3=7 give a two-entry
                // list.
                for (int Index = 1; Index < 11; Index++)
                {
                    TaskTalksIDObject TempObject = new TaskTalksIDObject();
                    TempObject.Type = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Type" + Index), string.Empty), -1);
                    TempObject.Icon = StrParser.ParseStr(childEle.Attribute("Icon" + Index), string.Empty);
                    TempObject.DialogID = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("Dialog" + Index), string.Empty), -1);

                    if (TempObject.DialogID > 0)
                    {
                        _mTTaskTalksIDObject.Add(TempObject);
                    }
                }
                // A TalkID is stored even if no entry survived, which gives an empty list. A
                // repeated TalkID replaces the earlier list.
                _mTaskTalksIDDic[key] = _mTTaskTalksIDObject;
            }
            return true;
        }
        return false;
    }

    public bool GeTTaskDialogDic(out Dictionary<int, List <TaskTalksIDObject>> mTaskTalksIDDic)
    {
        mTaskTalksIDDic = _mTaskTalksIDDic;
        return true;
    }
}
