/// <summary>
/// Skill type from the skill table (SkillObject.SkillType).
/// </summary>
public enum ESkillType
{
}
