/*
 * Loads the FirstPurchaseData asset and builds one FirstPurchaseData for each non-blank line. It
 * returns the rows as a list and as a dictionary keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FirstPurchaseDataManager
{
    public static void GenerateData(out List<FirstPurchaseData> list,
                                    out Dictionary<string, FirstPurchaseData> dictionary)
    {
        list = new List<FirstPurchaseData>();
        dictionary = new Dictionary<string, FirstPurchaseData>();
        string tableDataPath = ZendaRa.PathUtil.GetTableDataPath();
        string fileName = string.Format("{0}{1}", tableDataPath, "FirstPurchaseData");
        TextAsset data = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        string[] lineArray = data.text.Split("\n"[0]);
        foreach (var item in lineArray)
        {
            var line = item.Trim();
            if (line.Length > 0)
            {
                FirstPurchaseData posData = new FirstPurchaseData(item.TrimEnd('\r'));
                list.Add(posData);
                continue;
            }
        }
        // Lines are added in file order, so the list keeps the table's row order while the
        // dictionary gives lookup by Id.
        dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
    }
}
