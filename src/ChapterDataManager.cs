/*
 * Turns the ChapterData text asset into ChapterData rows, skipping blank lines. It outputs them
 * both as an ordered list and as a lookup keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ChapterDataManager
{
    public static void GenerateData(out List<ChapterData> list,
                                    out Dictionary<string, ChapterData> dictionary)
    {
        list = new List<ChapterData>();
        dictionary = new Dictionary<string, ChapterData>();
        string tableDataPath = ZendaRa.PathUtil.GetTableDataPath();
        string fileName = string.Format("{0}{1}", tableDataPath, "ChapterData");
        TextAsset data = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        // Indexing "\n" with [0] yields the char '\n', so the text is split on newline characters
        // only.
        string[] lineArray = data.text.Split("\n"[0]);
        foreach (var item in lineArray)
        {
            var line = item.Trim();
            if (line.Length > 0)
            {
                ChapterData posData = new ChapterData(item.TrimEnd('\r'));
                list.Add(posData);
                continue;
            }
        }
        dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
    }
}
