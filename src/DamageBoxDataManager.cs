/*
 * Reads the DamageBoxData table asset and builds one DamageBoxData per non-blank line. It returns
 * them as a list in file order and as a dictionary keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DamageBoxDataManager
{
    public static void GenerateData(out List<DamageBoxData> list,
                                    out Dictionary<string, DamageBoxData> dictionary)
    {
        list = new List<DamageBoxData>();
        dictionary = new Dictionary<string, DamageBoxData>();
        string tableDataPath = ZendaRa.PathUtil.GetTableDataPath();
        string fileName = string.Format("{0}{1}", tableDataPath, "DamageBoxData");
        TextAsset data = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        string[] lineArray = data.text.Split("\n"[0]);
        foreach (var item in lineArray)
        {
            var line = item.Trim();
            if (line.Length > 0)
            {
                DamageBoxData posData = new DamageBoxData(item.TrimEnd('\r'));
                list.Add(posData);
                continue;
            }
        }
        // Rows are keyed by the Id string exactly as read, so lookups are case-sensitive and a
        // repeated Id makes ToDictionary throw.
        dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
    }
}
