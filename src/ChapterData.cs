/*
 * Holds one chapter row: an Id, a stage list read by TableUtil.LoadStringArray from column 1, and
 * integer gold and diamond rewards from columns 2 and 3.
 */
using System;
using UnityEngine;
using ZendaRa;

public class ChapterData : ZendaRaObject
{
    // id
    public string Id;
    // 关卡列表，连续9个关卡，10：1-1 ……
    public string[] chapterList;
    // 奖励金币
    public int goldReward;
    // 奖励钻石
    public int diamondReward;

    public ChapterData()
    {

    }

    public ChapterData(string line)
    {
        var tokens = line.Split('\t');
        this.Id = tokens[0];
        this.chapterList = TableUtil.LoadStringArray(tokens[1]);
        this.goldReward = int.Parse(tokens[2]);
        this.diamondReward = int.Parse(tokens[3]);
    }
}
