/*
 * Maps dialog IDs to text chosen by the current language setting, which is read once at load time.
 */
using System.Collections.Generic;
using System.Security;

public class TaskDialogConfig : ConfigBase
{
    #region Properties

    protected Dictionary<int, string> _mTaskDialogDic = new Dictionary<int, string>();
    #endregion
    public TaskDialogConfig()
    {
    }

    public override bool Load(SecurityElement element)
    {
        if (element.Children != null)
        {
            foreach (SecurityElement childEle in element.Children)
            {
                int key = StrParser.ParseDecInt(StrParser.ParseStr(childEle.Attribute("ID"), string.Empty), -1);

                string value = string.Empty;
                // Language 2 selects the JP attribute, while 1 and every other value fall back to
                // CN, so Starter.Language must be set before Load.
                if (Starter.Language == 1)
                {
                    value = StrParser.ParseStr(childEle.Attribute("CN"), string.Empty);
                }
                else if (Starter.Language == 2)
                {
                    value = StrParser.ParseStr(childEle.Attribute("JP"), string.Empty);
                }
                else
                {
                    value = StrParser.ParseStr(childEle.Attribute("CN"), string.Empty);
                }

                // Indexer assignment: a repeated ID replaces the earlier text, and later Load
                // calls add to the existing entries instead of resetting them.
                _mTaskDialogDic[key] = value;
            }
            return true;
        }
        return false;
    }

    public bool GeTTaskDialogDic(out Dictionary<int, string> mTaskDialogDic)
    {
        mTaskDialogDic = _mTaskDialogDic;
        return true;
    }
}
