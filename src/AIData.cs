/*
 * Holds one row of the AI table. The line constructor splits a tab-separated line and fills the
 * seven fields by column position, columns 0 to 6 in declaration order.
 */
using System;
using System.Globalization;
using UnityEngine;
using ZendaRa;

public class AIData : ZendaRaObject
{
    // id
    public string Id;
    // 执行多少次触发
    public int triggerTimes;
    // 触发概率
    public float triggerChance;
    // 闪避方向
    public bool forward;
    // 闪避距离
    public float dodgeDistancemin;
    // 闪避距离
    public float dodgeDistancemax;
    // 动画名字
    public string animationName;

    public AIData()
    {

    }

    public AIData(string line)
    {
        var tokens = line.Split('\t');
        this.Id = tokens[0];
        this.triggerTimes = int.Parse(tokens[1]);
        this.triggerChance = float.Parse(tokens[2], CultureInfo.InvariantCulture);
        // Only the exact text "0" gives false, so "1", "2", "false" or an empty cell all give
        // true.
        this.forward = tokens[3] == "0" ? false : true;
        this.dodgeDistancemin = float.Parse(tokens[4], CultureInfo.InvariantCulture);
        this.dodgeDistancemax = float.Parse(tokens[5], CultureInfo.InvariantCulture);
        this.animationName = (tokens[6]);
    }
}
