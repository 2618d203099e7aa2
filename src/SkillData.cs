/*
 * Skill data for battle units. SkillData wraps a SkillBasicData, whose FillDataFromConfig copies a
 * SkillConfig entry into plain fields and resolves the name and description text. The logic ID
 * must be set, either by a SkillData constructor or directly, before filling. SkillTakeData and
 * its nested SkillTargetData hold one skill use together with a dictionary of per-target results.
 * SkillNormaAttackLogicID lists the three IDs that are treated as normal attacks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// 普通攻击的技能逻辑ID
/// </summary>
public class SkillNormaAttackLogicID
{
    //火箭炮普通攻击的逻辑ID
    static public int RocketLauncherNormalAttackLogicID = 1301999000;

    //反坦克炮普通攻击的逻辑ID
    static public int AntiTankNormalAttackLogicID = 1301998000;

    //坦克普通攻击的逻辑ID
    static public int TankNormalAttackLogicID = 1301997000;
}

/// <summary>
/// 技能基础数据，表征技能的不变属性
/// </summary>
public class SkillBasicData
{
    #region 公有成员变量定义
    public int SkillLogicID;
    public ESkillType SkillType;
    public int SkillNameID;
    public int SkillDescID;
    public string SkillName;
    public string SkillDesc;
    public string SkillIcon;
    public int SkillLegendID;
    /// <summary>
    /// 伤害范围 单体 横列 竖列 菱形 矩形 倒T字 三角形 方形 圆形
    /// </summary>
    public String SkillDamageRange;
    public int SkillDamagePercent;
    public int SkillDamage;
    /// <summary>
    /// 战舰单位技能是否为普通攻击
    /// </summary>
    //是普通攻击为真
    public bool SkillIsNormalAttack = true;
    public int SkillPowerUsed;
    public int SkillReleaseEffectID;
    public int SkillFlyEffectID;
    public int SkillHitEffectID;
    public int SkillWord;
    public float EffectFlySpeed;
    #endregion

    #region 公有成员函数定义
    /// <summary>
    /// 根据当前技能逻辑ID填充相关数据
    /// </summary>
    public void FillDataFromConfig()
    {
        SkillConfig mConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<SkillConfig>();
        SkillConfig.SkillObject skillObject = null;

        // If the ID has no config entry, every field keeps its previous value. This includes the
        // -1 ID set by the default SkillData constructor.
        bool isSuc = mConfig.GetSkillObject(SkillLogicID, out skillObject);
        if (!isSuc)
        {
            return;
        }
        // Normal-attack status depends on the ID alone, not on any config column. The three IDs in
        // SkillNormaAttackLogicID give true and every other skill found in config gives false. If
        // the lookup above failed, the field keeps its initial true.
        if (SkillLogicID == SkillNormaAttackLogicID.RocketLauncherNormalAttackLogicID || SkillLogicID == SkillNormaAttackLogicID.AntiTankNormalAttackLogicID || SkillLogicID == SkillNormaAttackLogicID.TankNormalAttackLogicID)
        {
            SkillIsNormalAttack = true;
        }
        else
        {
            SkillIsNormalAttack = false;
        }
        SkillType = (ESkillType)(skillObject.SkillType);
        SkillNameID = skillObject.SkillNameID;
        SkillDescID = skillObject.SkillDescID;
        // Text is resolved from the word table using the IDs copied just above, so these two lines
        // must stay after those assignments.
        SkillName = Singleton<Globals>.Instance.MDataTableManager.GetWordText(SkillNameID);
        SkillDesc = Singleton<Globals>.Instance.MDataTableManager.GetWordText(SkillDescID);
        SkillIcon = skillObject.SkillIconID;
        SkillLegendID = skillObject.SkillLegendID;
        SkillDamageRange = skillObject.DamageRange;
        SkillDamagePercent = skillObject.DamagePercent;
        SkillDamage = skillObject.SkillDamage;
        SkillPowerUsed = skillObject.PowerUsed;
        SkillReleaseEffectID = skillObject.SkillReleaseEffectID;
        SkillFlyEffectID = skillObject.SkillFlyEffectID;
        SkillHitEffectID = skillObject.SkillHitEffectID;
        EffectFlySpeed = skillObject.EffectFlySpeed;
        SkillWord = skillObject.SkillWord;
    }
    #endregion
}

/// <summary>
/// 单个技能的数据，表征技能的时效性属性
/// </summary>
public class SkillTakeData
{
    #region 公有成员变量定义
    /// <summary>
    /// 攻击者ID， 0:我方 1: 敌方 
    /// </summary>
    public int SkillAttackerID;
    /// <summary>
    /// 攻击者移动状态， 0:不动 1:移动
    /// </summary>
    public int SkillAttackerState;
    /// <summary>
    /// 主目标ID
    /// </summary>
    public int SkillPrimaryTargetID;
    /// <summary>
    /// 技能伤害数据
    /// </summary>
    public Dictionary<int, SkillTargetData> MSkillTargetDataList = new Dictionary<int, SkillTargetData>();
    #endregion

    /// <summary>
    /// Per-target result of one skill use, stored in SkillTakeData.MSkillTargetDataList. The 0/1
    /// codes on its fields are plain ints, not enums, so any other int value is also accepted.
    /// </summary>
    public class SkillTargetData
    {
        #region 公有成员变量定义
        /// <summary>
        /// 目标ID， 0:我方 1: 敌方 
        /// </summary>
        public int TargetID;
        /// <summary>
        /// 目标移动状态， 0:不动 1:移动
        /// </summary>
        public int TargetMoveState;
        /// <summary>
        /// 目标被攻击状态， 0:没有被命中 1:被命中
        /// </summary>
        public int TargetBeAttackedState;
        /// <summary>
        /// 目标被攻击伤害
        /// </summary>
        public int TargetBeAttackedDamage;
        /// <summary>
        /// 是否主目标
        /// </summary>
        public bool IsPrimaryTarget;
        #endregion
    }


}

/// <summary>
/// 具体技能轨迹数据
/// </summary>
public class SkillMotionTrackData
{
    public SkillMotionTrackData()
    {

    }

}

/// <summary>
/// 技能整合数据
/// </summary>
public class SkillData
{
    #region 公有成员变量定义
    /// <summary>
    /// 基础数据，表征技能的不变属性
    /// </summary>
    public SkillBasicData BasicData = new SkillBasicData();
    #endregion

    #region 公有成员函数定义
    /// <summary>
    /// -1 marks a skill with no logic ID yet. Filling from config with it leaves the fields at
    /// their defaults unless the config happens to contain -1.
    /// </summary>
    public SkillData()
    {
        BasicData.SkillLogicID = -1;
    }
    /// <summary>
    /// Sets only the ID. FillDataFromConfig must be called afterwards to load the rest.
    /// </summary>
    public SkillData(int logicID)
    {
        BasicData.SkillLogicID = logicID;
    }

    /// <summary>
    /// Forwards to BasicData only. SkillTakeData is not part of SkillData and is not filled here.
    /// </summary>
    public void FillDataFromConfig()
    {
        BasicData.FillDataFromConfig();
    }
    #endregion
}
