/*
 * Parses the BuffData table asset line by line into BuffData rows. It returns them as a list in
 * file order and as a dictionary keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BuffDataManager
{
    public static void GenerateData(out List<BuffData> list,
                                    out Dictionary<string, BuffData> dictionary)
    {
        list = new List<BuffData>();
        dictionary = new Dictionary<string, BuffData>();
        string tableDataPath = ZendaRa.PathUtil.GetTableDataPath();
        string fileName = string.Format("{0}{1}", tableDataPath, "BuffData");
        TextAsset data = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        string[] lineArray = data.text.Split("\n"[0]);
        foreach (var item in lineArray)
        {
            var line = item.Trim();
            if (line.Length > 0)
            {
                // Only a trailing '\r' is removed before parsing, so any leading whitespace stays
                // part of the Id cell.
                BuffData posData = new BuffData(item.TrimEnd('\r'));
                list.Add(posData);
                continue;
            }
        }
        dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
    }
}
