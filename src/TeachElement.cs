/*
 * Holds one Teach entry from the tutorial config: its ID, trigger conditions and ordered steps.
 */
using System.Collections.Generic;

public class TeachElement
{
    public string Teach_ID;
    public string Condition_Teach;
    public int Condition_Task_Camp0;
    public int Condition_Task_Camp1;
    public int Condition_AcceptTask_Camp0;
    public int Condition_AcceptTask_Camp1;
    public int Condition_GetItem;
    public int Condition_LevelUp;
    public int Condition_Battle_Camp0;
    public int Condition_Battle_Camp1;
    /// <summary>
    /// Stays -1 when no condition attribute set it, and SaveStep stays 1 when its attribute is
    /// absent.
    /// </summary>
    public int TeachType = -1;
    public List<StepElement> mStepElementList = new List<StepElement>();
    public int SaveStep = 1;
}
