/*
 * Holds one first-purchase row: the Id, integer gold and diamond amounts, and the price kept as
 * unparsed text from column 3.
 */
using System;
using UnityEngine;
using ZendaRa;

public class FirstPurchaseData : ZendaRaObject
{
    // Id
    public string Id;
    // 金币
    public int gold;
    // 钻石
    public int diamond;
    // 首充价格
    public string price;

    public FirstPurchaseData()
    {

    }

    public FirstPurchaseData(string line)
    {
        var tokens = line.Split('\t');
        this.Id = tokens[0];
        this.gold = int.Parse(tokens[1]);
        this.diamond = int.Parse(tokens[2]);
        this.price = (tokens[3]);
    }
}
