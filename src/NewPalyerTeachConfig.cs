/*
 * Parses the tutorial config into TeachElement objects keyed by Teach_ID. A "Teachs" root holds
 * Teach elements, each Teach holds Step elements, and each Step holds UIView, Guide and Hide
 * elements. Load drives the walk by calling LoadTeachElement, which calls LoadStepElement, which
 * sends each child by tag to one of the three leaf loaders. mCurTeachID is state shared across
 * these calls: LoadTeachElement sets it before loading steps, and LoadHideElement copies it into
 * every HideElement, so that order matters. GetTeachElement looks up finished entries once Load
 * has run.
 */
using System;
using System.Collections.Generic;
using System.Security;

public class NewPalyerTeachConfig : ConfigBase
{
    /// <summary>
    /// Keyed by Teach_ID. A later Teach with the same ID replaces the earlier one, and nothing
    /// clears the dictionary between Load calls.
    /// </summary>
    private Dictionary<string, TeachElement> mTeachElementList = new Dictionary<string, TeachElement>();
    /// <summary>
    /// Teach_ID of the Teach being parsed, read only by LoadHideElement. A Teach without a Teach_ID
    /// attribute leaves the previous Teach's value in place.
    /// </summary>
    private string mCurTeachID = string.Empty;

    public NewPalyerTeachConfig()
    {
    }
    /// <summary>
    /// Accepts only a root tagged "Teachs". Returns false for any other tag or for a root with no
    /// children, and true otherwise, even if no child was a Teach.
    /// </summary>
    public override bool Load(SecurityElement element)
    {
        if (element.Tag != "Teachs")
        {
            return false;
        }
        // Reset so that Hide entries of the first Teach cannot pick up an ID left over from an
        // earlier Load call.
        this.mCurTeachID = string.Empty;
        if (element.Children != null)
        {
            foreach (SecurityElement current in element.Children)
            {
                // Children with any other tag are skipped silently.
                if (current.Tag == "Teach")
                {
                    TeachElement teachElement;
                    if (this.LoadTeachElement(current, out teachElement))
                    {
                        // A Teach with no Teach_ID attribute keeps a null Teach_ID, and using null
                        // as a Dictionary key throws ArgumentNullException.
                        this.mTeachElementList[teachElement.Teach_ID] = teachElement;
                    }
                }
            }
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Always creates a new TeachElement. TeachType records which condition attribute was present.
    /// The checks run in a fixed order and each later match overwrites the type, so the last
    /// attribute present decides.
    /// </summary>
    private bool LoadTeachElement(SecurityElement element, out TeachElement teachElement)
    {
        teachElement = new TeachElement();
        if (element.Tag != "Teach")
        {
            return false;
        }
        string text = element.Attribute("Teach_ID");
        if (text != null)
        {
            teachElement.Teach_ID = StrParser.ParseStr(text, string.Empty);
            // Set before any Step is loaded, so every HideElement under this Teach receives this
            // ID.
            this.mCurTeachID = teachElement.Teach_ID;
        }
        text = element.Attribute("Condition_Teach");
        if (text != null)
        {
            teachElement.Condition_Teach = StrParser.ParseStr(text, string.Empty);
            // For example, a Teach with both Condition_Teach and Condition_LevelUp ends with
            // TeachType 3, because the LevelUp check runs later. With no condition attribute the
            // type stays at its default of -1.
            teachElement.TeachType = 0;
        }
        text = element.Attribute("Condition_Task_Camp0");
        if (text != null)
        {
            teachElement.Condition_Task_Camp0 = StrParser.ParseDecInt(text, -1);
            teachElement.TeachType = 1;
        }
        // This Camp1 variant and the two below store their values but never change TeachType.
        text = element.Attribute("Condition_Task_Camp1");
        if (text != null)
        {
            teachElement.Condition_Task_Camp1 = StrParser.ParseDecInt(text, -1);
        }
        text = element.Attribute("Condition_GetItem");
        if (text != null)
        {
            teachElement.Condition_GetItem = StrParser.ParseDecInt(text, -1);
            teachElement.TeachType = 2;
        }
        text = element.Attribute("Condition_LevelUp");
        if (text != null)
        {
            teachElement.Condition_LevelUp = StrParser.ParseDecInt(text, -1);
            teachElement.TeachType = 3;
        }
        text = element.Attribute("Condition_Battle_Camp0");
        if (text != null)
        {
            teachElement.Condition_Battle_Camp0 = StrParser.ParseDecInt(text, -1);
            teachElement.TeachType = 4;
        }
        text = element.Attribute("Condition_Battle_Camp1");
        if (text != null)
        {
            teachElement.Condition_Battle_Camp1 = StrParser.ParseDecInt(text, -1);
        }
        text = element.Attribute("Condition_AcceptTask_Camp0");
        if (text != null)
        {
            teachElement.Condition_AcceptTask_Camp0 = StrParser.ParseDecInt(text, -1);
            teachElement.TeachType = 5;
        }
        text = element.Attribute("Condition_AcceptTask_Camp1");
        if (text != null)
        {
            teachElement.Condition_AcceptTask_Camp1 = StrParser.ParseDecInt(text, -1);
        }
        text = element.Attribute("SaveStep");
        if (text != null)
        {
            // A parsed value of zero or less becomes 1. For example, "0" gives 1, and so does any
            // text for which ParseDecInt returns the -1 passed as its second argument. A missing
            // attribute keeps the field default of 1.
            teachElement.SaveStep = StrParser.ParseDecInt(text, -1);
            if (teachElement.SaveStep <= 0)
            {
                teachElement.SaveStep = 1;
            }
        }
        // Steps are appended in document order and children not tagged Step are skipped. A Teach
        // with no children still loads, with an empty step list.
        if (element.Children != null)
        {
            foreach (SecurityElement current in element.Children)
            {
                if (current.Tag == "Step")
                {
                    StepElement stepElement;
                    if (this.LoadStepElement(current, out stepElement))
                    {
                        teachElement.mStepElementList.Add(stepElement);
                    }
                }
                else
                {
                    continue;
                }
            }
            return true;
        }
        return true;
    }

    /// <summary>
    /// Builds one step. Each position and flag has a default when its attribute is missing: PosX,
    /// PosY and PosZ stay 0 and IsNeedCover stays false.
    /// </summary>
    private bool LoadStepElement(SecurityElement element, out StepElement stepElement)
    {
        stepElement = new StepElement();
        if (element.Tag != "Step")
        {
            return false;
        }
        string text = element.Attribute("IsNeedCover");
        if (text != null)
        {
            // The comparison is exact and case-sensitive, so "True" or "1" gives false.
            if (StrParser.ParseStr(text, string.Empty) == "true")
            {
                stepElement.IsNeedCover = true;
            }
            else
            {
                stepElement.IsNeedCover = false;
            }
        }
        text = element.Attribute("PosX");
        if (text != null)
        {
            stepElement.PosX = StrParser.ParseDecInt(text, -1);
        }
        text = element.Attribute("PosY");
        if (text != null)
        {
            stepElement.PosY = StrParser.ParseDecInt(text, -1);
        }
        text = element.Attribute("PosZ");
        if (text != null)
        {
            stepElement.PosZ = StrParser.ParseDecInt(text, -1);
        }
        // Each child goes to the loader for its tag, and entries keep document order within their
        // own list. Tags other than UIView, Guide and Hide are ignored.
        if (element.Children != null)
        {
            foreach (SecurityElement current in element.Children)
            {
                if (current.Tag == "UIView")
                {
                    UIViewElement uIViewElement;
                    if (!this.LoadUIViewElement(current, out uIViewElement))
                    {
                        continue;
                    }
                    stepElement.mUIViewElementList.Add(uIViewElement);
                }
                else
                {
                    if (current.Tag == "Guide")
                    {
                        GuideElement guideElement;
                        if (!this.LoadGuideElement(current, out guideElement))
                        {
                            continue;
                        }
                        stepElement.mGuideList.Add(guideElement);
                    }
                    else
                    {
                        if (current.Tag == "Hide")
                        {
                            HideElement item;
                            if (!this.LoadHideElement(current, out item))
                            {
                                continue;
                            }
                            stepElement.mHideList.Add(item);
                        }
                    }
                }
            }
            return true;
        }
        return true;
    }

    /// <summary>
    /// Returns false only for a wrong tag. A missing ViewName or child name leaves that field null.
    /// </summary>
    private bool LoadUIViewElement(SecurityElement element, out UIViewElement uiViewElement)
    {
        uiViewElement = new UIViewElement();
        if (element.Tag != "UIView")
        {
            return false;
        }
        string text = element.Attribute("ViewName");
        if (text != null)
        {
            uiViewElement.ViewName = StrParser.ParseStr(text, string.Empty);
        }
        text = element.Attribute("ChildName");
        if (text != null)
        {
            uiViewElement.ChildName = StrParser.ParseStr(text, string.Empty);
        }
        text = element.Attribute("ChildName1");
        if (text != null)
        {
            uiViewElement.ChildName1 = StrParser.ParseStr(text, string.Empty);
        }
        int i;
        // Control names are read as Name0, Name1 and onward, stopping at the first missing index
        // or after Name99. With Name0, Name1 and Name3 present, only the first two are kept.
        for (i = 0; i < 100; i++)
        {
            text = element.Attribute("Name" + i);
            if (text != null)
            {
                uiViewElement.mCtrolNameList.Add(StrParser.ParseStr(text, string.Empty));
            }
            else
            {
                break;
            }
        }
        return true;
    }

    /// <summary>
    /// Each flag turns true only for the exact text "true". Any other value, or a missing
    /// attribute, leaves it false.
    /// </summary>
    private bool LoadHideElement(SecurityElement element, out HideElement hideElement)
    {
        hideElement = new HideElement();
        if (element.Tag != "Hide")
        {
            return false;
        }
        string text = element.Attribute("ViewName");
        if (text != null)
        {
            hideElement.ViewName = StrParser.ParseStr(text, string.Empty);
        }
        text = element.Attribute("Name");
        if (text != null)
        {
            hideElement.Name = StrParser.ParseStr(text, string.Empty);
        }
        text = element.Attribute("IsIncludeChild");
        if (text != null)
        {
            string text2 = StrParser.ParseStr(text, string.Empty);
            if ("true" == text2)
            {
                hideElement.IsIncludeChild = true;
            }
        }
        text = element.Attribute("IsHide");
        if (text != null)
        {
            string text3 = StrParser.ParseStr(text, string.Empty);
            if ("true" == text3)
            {
                hideElement.IsHide = true;
            }
        }
        text = element.Attribute("IsOnlyTeach");
        if (text != null)
        {
            string text4 = StrParser.ParseStr(text, string.Empty);
            if ("true" == text4)
            {
                hideElement.IsOnlyTeach = true;
            }
        }
        text = element.Attribute("NoDo");
        if (text != null)
        {
            string text5 = StrParser.ParseStr(text, string.Empty);
            if ("true" == text5)
            {
                hideElement.NoDo = true;
            }
        }
        // Tags the entry with the Teach_ID that LoadTeachElement set for the enclosing Teach, or
        // with the last one read if that Teach had none.
        hideElement.CurTeach_ID = this.mCurTeachID;
        return true;
    }

    /// <summary>
    /// Offsets and rotation stay 0 when their attribute is missing. When present, they are parsed
    /// with -1 as ParseDecInt's second argument. The boolean flags follow the same exact-"true"
    /// rule as LoadHideElement.
    /// </summary>
    private bool LoadGuideElement(SecurityElement element, out GuideElement guideElement)
    {
        guideElement = new GuideElement();
        if (element.Tag != "Guide")
        {
            return false;
        }
        string text = element.Attribute("ViewName");
        if (text != null)
        {
            guideElement.ViewName = StrParser.ParseStr(text, string.Empty);
        }
        text = element.Attribute("Type");
        if (text != null)
        {
            guideElement.Type = StrParser.ParseStr(text, string.Empty);
        }
        text = element.Attribute("Target");
        if (text != null)
        {
            guideElement.Target = StrParser.ParseStr(text, string.Empty);
        }
        text = element.Attribute("OffsetX");
        if (text != null)
        {
            guideElement.OffsetX = StrParser.ParseDecInt(text, -1);
        }
        text = element.Attribute("OffsetY");
        if (text != null)
        {
            guideElement.OffsetY = StrParser.ParseDecInt(text, -1);
        }
        text = element.Attribute("OffsetZ");
        if (text != null)
        {
            guideElement.OffsetZ = StrParser.ParseDecInt(text, -1);
        }
        text = element.Attribute("Rotate");
        if (text != null)
        {
            guideElement.Rotate = StrParser.ParseDecInt(text, -1);
        }
        text = element.Attribute("Delay");
        if (text != null)
        {
            guideElement.Delay = StrParser.ParseFloat(text, 0f);
            // Negative delays are clamped, so "-2" gives 0, and a missing Delay attribute also
            // leaves 0.
            if (guideElement.Delay < 0f)
            {
                guideElement.Delay = 0f;
            }
        }
        text = element.Attribute("Str");
        if (text != null)
        {
            guideElement.Str = StrParser.ParseDecInt(text, -1);
        }
        else
        {
            // A missing Str is stored as -1 explicitly, unlike the offsets, which fall back to 0.
            guideElement.Str = -1;
        }
        text = element.Attribute("IsCanClick");
        if (text != null)
        {
            string text2 = StrParser.ParseStr(text, string.Empty);
            if ("true" == text2)
            {
                guideElement.IsCanClick = true;
            }
        }
        text = element.Attribute("ClickToNext");
        if (text != null)
        {
            string text3 = StrParser.ParseStr(text, string.Empty);
            if ("true" == text3)
            {
                guideElement.ClickToNext = true;
            }
        }
        text = element.Attribute("DoubleClickToNext");
        if (text != null)
        {
            string text4 = StrParser.ParseStr(text, string.Empty);
            if ("true" == text4)
            {
                guideElement.DoubleClickToNext = true;
            }
        }
        text = element.Attribute("DragToNext");
        if (text != null)
        {
            string text5 = StrParser.ParseStr(text, string.Empty);
            if ("true" == text5)
            {
                guideElement.DragToNext = true;
            }
        }
        text = element.Attribute("SliderToNext");
        if (text != null)
        {
            string text6 = StrParser.ParseStr(text, string.Empty);
            if ("true" == text6)
            {
                guideElement.SliderToNext = true;
            }
        }
        text = element.Attribute("RadioToNext");
        if (text != null)
        {
            string text7 = StrParser.ParseStr(text, string.Empty);
            if ("true" == text7)
            {
                guideElement.RadioToNext = true;
            }
        }
        text = element.Attribute("AbsolutePath");
        if (text != null)
        {
            string text8 = StrParser.ParseStr(text, string.Empty);
            if ("true" == text8)
            {
                guideElement.AbsolutePath = true;
            }
        }
        text = element.Attribute("IsNeedEffect");
        if (text != null)
        {
            string text9 = StrParser.ParseStr(text, string.Empty);
            if ("true" == text9)
            {
                guideElement.IsNeedEffect = true;
            }
        }
        // EOffsetX keeps its field default of 100 when absent, while EOffsetY and EOffsetZ stay 0.
        text = element.Attribute("EOffsetX");
        if (text != null)
        {
            guideElement.EOffsetX = StrParser.ParseDecInt(text, -1);
        }
        text = element.Attribute("EOffsetY");
        if (text != null)
        {
            guideElement.EOffsetY = StrParser.ParseDecInt(text, -1);
        }
        text = element.Attribute("EOffsetZ");
        if (text != null)
        {
            guideElement.EOffsetZ = StrParser.ParseDecInt(text, -1);
        }
        return true;
    }

    /// <summary>
    /// Returns the stored instance, not a copy, so changes a caller makes are seen by later
    /// lookups. A null teachid makes TryGetValue throw ArgumentNullException.
    /// </summary>
    public bool GetTeachElement(string teachid, out TeachElement teachElement)
    {
        teachElement = null;
        if (!this.mTeachElementList.TryGetValue(teachid, out teachElement))
        {
            return false;
        }
        return true;
    }
}
