/// <summary>
/// Holds one Hide entry of a step, tagged with the last Teach_ID read.
/// </summary>
public class HideElement
{
    public string ViewName;
    public string Name;
    public bool IsIncludeChild;
    public bool IsHide;
    public bool IsOnlyTeach;
    public string CurTeach_ID;
    public bool NoDo;
}
