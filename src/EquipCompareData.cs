/// <summary>
/// Equip compare data.
/// </summary>
public class EquipCompareData
{
    //防御力
    public int defense;

    //生命值
    public int life;

    //海上攻击力
    public int Sea_Attack;

    //技能攻击力
    public int Skill_Attack;

    //潜艇攻击力
    public int Submarine_Attack;

    //精确度的变换值
    public int Range;
}
