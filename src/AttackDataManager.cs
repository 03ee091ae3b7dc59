/*
 * Reads the AttackData text asset from Resources and builds an AttackData from each non-blank
 * line. It hands the rows back as a list in file order and as a dictionary keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AttackDataManager
{
    public static void GenerateData(out List<AttackData> list,
                                    out Dictionary<string, AttackData> dictionary)
    {
        list = new List<AttackData>();
        dictionary = new Dictionary<string, AttackData>();
        string tableDataPath = ZendaRa.PathUtil.GetTableDataPath();
        string fileName = string.Format("{0}{1}", tableDataPath, "AttackData");
        // If no asset exists at this path, the cast yields null and reading data.text throws
        // before any row is parsed.
        TextAsset data = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        string[] lineArray = data.text.Split("\n"[0]);
        foreach (var item in lineArray)
        {
            var line = item.Trim();
            if (line.Length > 0)
            {
                AttackData posData = new AttackData(item.TrimEnd('\r'));
                list.Add(posData);
                continue;
            }
        }
        dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
    }
}
