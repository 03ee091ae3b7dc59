/*
 * Parses one row of the damage box table into 31 fields: a damage rate, target, team and counting
 * types, box placement and size, effect paths and timing, self and target shifts, an optional buff
 * and tone id, and screen-shake values. The line constructor reads the columns in field order.
 * Enum columns go through float parsing and an int cast, the three vector columns go through
 * TableUtil.LoadVector2, flag columns are true unless the cell is exactly "0", and path and id
 * columns are kept as raw text.
 */
using System;
using System.Globalization;
using UnityEngine;
using ZendaRa;

public class DamageBoxData : ZendaRaObject
{
    // id
    public string Id;
    // 伤害倍率
    public float damageRate;
    // 伤害目标
    public AttackTargetType attackTargetType;
    // 阵营
    public AttackTeamType attackTeamType;
    // 计数方式
    public AttackCountType attackCountType;
    // 攻击盒子类型
    public BoxType boxType;
    // 盒子offset
    public Vector2 offset;
    // 盒子半径
    public Vector2 boxSize;
    // 特效资源
    public string effectResourcePath;
    // 特效是否只在接触地面时显示
    public bool showEffectOnlyWhenTouchGround;
    // 特效offset
    public OffsetType particleOffsetType;
    // 特效offset
    public Vector2 particleOffset;
    // 攻击后特效持续时间
    public float effectDelayTime;
    // 特效持续时间
    public float particleDuration;
    // 特效层级系数
    public float particleLayerFactor;
    // 伤害计算延迟
    public float delayTime;
    // 持续时间
    public float duration;
    // 出招瞬间位移时间
    public float parentShiftTime;
    // 出招瞬间位移值
    public float parentShift;
    // 是否强制击飞
    public bool canBlastUp;
    // 击飞高度
    public float blastUpHeigh;
    // 敌人震动时间
    public float targetShiftTime;
    // 敌人震动值
    public float targetShift;
    // 力度
    public float strength;
    // 目标持续时间
    public float targetHoldDuration;
    // 目标特效资源
    public string targetEffectResourcePath;
    // 添加的Buff
    public string buffId;
    // 添加的场景色调
    public string toneId;
    // 震屏特效幅度
    public float shockScreenAmplitude;
    // 震屏特效持续
    public float shockScreenTime;
    // 是否暂停
    public bool isPauseOnce;

    public DamageBoxData()
    {

    }

    public DamageBoxData(string line)
    {
        var tokens = line.Split('\t');
        this.Id = tokens[0];
        this.damageRate = float.Parse(tokens[1], CultureInfo.InvariantCulture);
        // The cast never checks that the number is a defined member, so "7.0" becomes
        // (AttackTargetType)7 even if no such value is declared.
        this.attackTargetType = (AttackTargetType)((int)(float.Parse(tokens[2], CultureInfo.InvariantCulture)));
        this.attackTeamType = (AttackTeamType)((int)(float.Parse(tokens[3], CultureInfo.InvariantCulture)));
        this.attackCountType = (AttackCountType)((int)(float.Parse(tokens[4], CultureInfo.InvariantCulture)));
        this.boxType = (BoxType)((int)(float.Parse(tokens[5], CultureInfo.InvariantCulture)));
        // The offset, boxSize and particleOffset cells all go through TableUtil.LoadVector2, so
        // they must share the same vector format.
        this.offset = ZendaRa.TableUtil.LoadVector2(tokens[6]);
        this.boxSize = ZendaRa.TableUtil.LoadVector2(tokens[7]);
        this.effectResourcePath = (tokens[8]);
        // Only the exact text "0" turns this flag off; "false" or an empty cell still reads as
        // true. The same rule applies to canBlastUp and isPauseOnce.
        this.showEffectOnlyWhenTouchGround = tokens[9] == "0" ? false : true;
        this.particleOffsetType = (OffsetType)((int)(float.Parse(tokens[10], CultureInfo.InvariantCulture)));
        this.particleOffset = ZendaRa.TableUtil.LoadVector2(tokens[11]);
        this.effectDelayTime = float.Parse(tokens[12], CultureInfo.InvariantCulture);
        this.particleDuration = float.Parse(tokens[13], CultureInfo.InvariantCulture);
        this.particleLayerFactor = float.Parse(tokens[14], CultureInfo.InvariantCulture);
        this.delayTime = float.Parse(tokens[15], CultureInfo.InvariantCulture);
        this.duration = float.Parse(tokens[16], CultureInfo.InvariantCulture);
        this.parentShiftTime = float.Parse(tokens[17], CultureInfo.InvariantCulture);
        this.parentShift = float.Parse(tokens[18], CultureInfo.InvariantCulture);
        this.canBlastUp = tokens[19] == "0" ? false : true;
        this.blastUpHeigh = float.Parse(tokens[20], CultureInfo.InvariantCulture);
        this.targetShiftTime = float.Parse(tokens[21], CultureInfo.InvariantCulture);
        this.targetShift = float.Parse(tokens[22], CultureInfo.InvariantCulture);
        this.strength = float.Parse(tokens[23], CultureInfo.InvariantCulture);
        this.targetHoldDuration = float.Parse(tokens[24], CultureInfo.InvariantCulture);
        this.targetEffectResourcePath = (tokens[25]);
        this.buffId = (tokens[26]);
        // The buffId and toneId cells are stored as text, and nothing here checks them against
        // BuffData or any other table.
        this.toneId = (tokens[27]);
        this.shockScreenAmplitude = float.Parse(tokens[28], CultureInfo.InvariantCulture);
        this.shockScreenTime = float.Parse(tokens[29], CultureInfo.InvariantCulture);
        // Column 30 is the last one read, so a line with fewer than 31 cells throws
        // IndexOutOfRangeException, while any extra cells are ignored.
        this.isPauseOnce = tokens[30] == "0" ? false : true;
    }
}
