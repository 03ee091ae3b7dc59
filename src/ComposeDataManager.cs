/*
 * Loads the ComposeData table asset and creates one ComposeData per non-blank line. It returns the
 * rows as a list and as a dictionary keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ComposeDataManager
{
    public static void GenerateData(out List<ComposeData> list,
                                    out Dictionary<string, ComposeData> dictionary)
    {
        list = new List<ComposeData>();
        dictionary = new Dictionary<string, ComposeData>();
        string tableDataPath = ZendaRa.PathUtil.GetTableDataPath();
        string fileName = string.Format("{0}{1}", tableDataPath, "ComposeData");
        TextAsset data = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        string[] lineArray = data.text.Split("\n"[0]);
        foreach (var item in lineArray)
        {
            var line = item.Trim();
            // Trim strips all whitespace, so a line holding only spaces or tabs is skipped rather
            // than parsed.
            if (line.Length > 0)
            {
                ComposeData posData = new ComposeData(item.TrimEnd('\r'));
                list.Add(posData);
                continue;
            }
        }
        dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
    }
}
