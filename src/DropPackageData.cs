/*
 * Holds one drop row from four tab-separated columns: the Id, a cash type cast from a float-parsed
 * cell, an integer amount and a float chance read with the invariant culture.
 */
using System;
using System.Globalization;
using UnityEngine;
using ZendaRa;

public class DropPackageData : ZendaRaObject
{
    // id
    public string Id;
    // 掉落什么货币给玩家
    public GameCashType cashType;
    // 多少货币
    public int currency;
    // 掉落概率
    public float chance;

    public DropPackageData()
    {

    }

    public DropPackageData(string line)
    {
        var tokens = line.Split('\t');
        this.Id = tokens[0];
        this.cashType = (GameCashType)((int)(float.Parse(tokens[1], CultureInfo.InvariantCulture)));
        this.currency = int.Parse(tokens[2]);
        this.chance = float.Parse(tokens[3], CultureInfo.InvariantCulture);
    }
}
