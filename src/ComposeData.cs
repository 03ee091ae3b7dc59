/*
 * Holds one compose recipe row. After the Id come five pairs of columns, each read strictly as a
 * fragment id followed by the count needed.
 */
using System;
using UnityEngine;
using ZendaRa;

public class ComposeData : ZendaRaObject
{
    // id
    public string Id;
    // 碎片
    public string conditionId1;
    // 碎片
    public int conditionIdCount1;
    // 碎片
    public string conditionId2;
    // 碎片
    public int conditionIdCount2;
    // 碎片
    public string conditionId3;
    // 碎片
    public int conditionIdCount3;
    // 碎片
    public string conditionId4;
    // 碎片
    public int conditionIdCount4;
    // 碎片
    public string conditionId5;
    // 碎片
    public int conditionIdCount5;

    public ComposeData()
    {

    }

    public ComposeData(string line)
    {
        var tokens = line.Split('\t');
        this.Id = tokens[0];
        this.conditionId1 = (tokens[1]);
        // Every count column must hold an integer, so an unused slot still needs a number such as
        // 0. An empty count cell makes int.Parse throw even when its id cell is empty.
        this.conditionIdCount1 = int.Parse(tokens[2]);
        this.conditionId2 = (tokens[3]);
        this.conditionIdCount2 = int.Parse(tokens[4]);
        this.conditionId3 = (tokens[5]);
        this.conditionIdCount3 = int.Parse(tokens[6]);
        this.conditionId4 = (tokens[7]);
        this.conditionIdCount4 = int.Parse(tokens[8]);
        this.conditionId5 = (tokens[9]);
        this.conditionIdCount5 = int.Parse(tokens[10]);
    }
}
