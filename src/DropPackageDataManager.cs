/*
 * Loads the DropPackageData asset from Resources and parses each non-blank line into a
 * DropPackageData. It outputs the rows as a list in file order and as a dictionary keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DropPackageDataManager
{
    public static void GenerateData(out List<DropPackageData> list,
                                    out Dictionary<string, DropPackageData> dictionary)
    {
        list = new List<DropPackageData>();
        dictionary = new Dictionary<string, DropPackageData>();
        string tableDataPath = ZendaRa.PathUtil.GetTableDataPath();
        string fileName = string.Format("{0}{1}", tableDataPath, "DropPackageData");
        TextAsset data = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        string[] lineArray = data.text.Split("\n"[0]);
        foreach (var item in lineArray)
        {
            var line = item.Trim();
            if (line.Length > 0)
            {
                // A row with too few columns or a malformed number throws out of this loop, so one
                // bad line stops the whole load.
                DropPackageData posData = new DropPackageData(item.TrimEnd('\r'));
                list.Add(posData);
                continue;
            }
        }
        dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
    }
}
