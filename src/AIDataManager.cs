/*
 * Loads the AIData text asset from Resources and parses every non-blank line into an AIData. It
 * returns the rows both as a list in file order and as a dictionary keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AIDataManager
{
    public static void GenerateData(out List<AIData> list,
                                    out Dictionary<string, AIData> dictionary)
    {
        list = new List<AIData>();
        dictionary = new Dictionary<string, AIData>();
        string tableDataPath = ZendaRa.PathUtil.GetTableDataPath();
        string fileName = string.Format("{0}{1}", tableDataPath, "AIData");
        TextAsset data = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        string[] lineArray = data.text.Split("\n"[0]);
        foreach (var item in lineArray)
        {
            var line = item.Trim();
            if (line.Length > 0)
            {
                AIData posData = new AIData(item.TrimEnd('\r'));
                list.Add(posData);
                continue;
            }
        }
        // ToDictionary replaces the empty dictionary created above and throws if two rows share an
        // Id.
        dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
    }
}
