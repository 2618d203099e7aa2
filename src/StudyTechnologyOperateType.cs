/// <summary>
/// Operation sent with a technology study request.
/// </summary>
public enum StudyTechnologyOperateType
{
	STO_STOP,
	STO_APPEND,
	STO_CONTINUE,
}
