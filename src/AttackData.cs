/*
 * Holds one row of the attack table, parsed by the line constructor from 17 tab-separated columns
 * in field order. Enum columns are parsed as floats before the cast, the segment column becomes an
 * array through TableUtil.LoadStringArray, and flag columns are true unless the cell is exactly
 * "0". Text columns are stored as written.
 */
using System;
using System.Globalization;
using UnityEngine;
using ZendaRa;

public class AttackData : ZendaRaObject
{
    // id
    public string Id;
    // 攻击类型
    public AttackType attackType;
    // 名字
    public string name;
    // 描述
    public string description;
    // 技能描述
    public string skillDescription;
    // 道具类型
    public PropType propType;
    // 几段攻击
    public int length;
    // 攻击时间段
    public string[] segments;
    // 翻滚之前滚动次数
    public int beforeRollTimes;
    // 翻滚之前的翻滚动画
    public string beforeRollAnim;
    // 翻滚之后滚动次数
    public int afterRollTimes;
    // 攻击动画
    public string animation;
    // 是否每关开始随机切换本技能到已激活的技能
    public bool startActive;
    // CD
    public float CDMax;
    // 是否激活
    public bool isActive;
    // 攻击目标
    public AttackTargetType targetType;
    // 处理50%伤害
    public int damageAddedValue;

    public AttackData()
    {

    }

    public AttackData(string line)
    {
        var tokens = line.Split('\t');
        this.Id = tokens[0];
        // Parsing as a float and then casting truncates toward zero, so "2", "2.0" and "2.9" all
        // become enum value 2.
        this.attackType = (AttackType)((int)(float.Parse(tokens[1], CultureInfo.InvariantCulture)));
        this.name = tokens[2];
        this.description = tokens[3];
        this.skillDescription = tokens[4];
        this.propType = (PropType)((int)(float.Parse(tokens[5], CultureInfo.InvariantCulture)));
        // int.Parse takes only whole numbers here, so a cell such as "3.0" throws a
        // FormatException, unlike the enum columns.
        this.length = int.Parse(tokens[6]);
        this.segments = ZendaRa.TableUtil.LoadStringArray(tokens[7]);
        this.beforeRollTimes = int.Parse(tokens[8]);
        this.beforeRollAnim = tokens[9];
        this.afterRollTimes = int.Parse(tokens[10]);
        this.animation = tokens[11];
        this.startActive = tokens[12] == "0" ? false : true;
        this.CDMax = float.Parse(tokens[13], CultureInfo.InvariantCulture);
        this.isActive = tokens[14] == "0" ? false : true;
        this.targetType = (AttackTargetType)((int)(float.Parse(tokens[15], CultureInfo.InvariantCulture)));
        this.damageAddedValue = int.Parse(tokens[16]);
    }
}
