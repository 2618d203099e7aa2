/*
 * Holds one UIView entry: a view name, child names and ordered control names.
 */
using System.Collections.Generic;

public class UIViewElement
{
    public string ViewName;
    public string ChildName;
    public string ChildName1;
    public List<string> mCtrolNameList = new List<string>();
    public bool NoDo;
}
