/*
 * Holds one row of the buff table. The line constructor reads six tab-separated columns by
 * position, casts the type column through a float to BuffType and keeps the effect path as raw
 * text.
 */
using System;
using System.Globalization;
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class BuffData : ZendaRaObject
{
    // id
    public string Id;
    // Buff类型
    public BuffType buffType;
    // 效果值
    public float value;
    // 持续时间
    public float duration;
    // 效果间隔
    public float interval;
    // 特效路径
    public string effectResourcePath;

    public BuffData()
    {

    }

    public BuffData(string line)
    {
        var tokens = line.Split('\t');
        this.Id = tokens[0];
        this.buffType = (BuffType)((int)(float.Parse(tokens[1], CultureInfo.InvariantCulture)));
        // Value, duration and interval use the invariant culture, so the decimal separator is '.'
        // whatever the device locale is.
        this.value = float.Parse(tokens[2], CultureInfo.InvariantCulture);
        this.duration = float.Parse(tokens[3], CultureInfo.InvariantCulture);
        this.interval = float.Parse(tokens[4], CultureInfo.InvariantCulture);
        this.effectResourcePath = (tokens[5]);
    }
}
