/*
 * Parses the EquipData table asset into EquipData rows, skipping blank lines. It returns them both
 * as an ordered list and as a dictionary keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EquipDataManager
{
    public static void GenerateData(out List<EquipData> list,
                                    out Dictionary<string, EquipData> dictionary)
    {
        list = new List<EquipData>();
        dictionary = new Dictionary<string, EquipData>();
        string tableDataPath = ZendaRa.PathUtil.GetTableDataPath();
        string fileName = string.Format("{0}{1}", tableDataPath, "EquipData");
        TextAsset data = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        string[] lineArray = data.text.Split("\n"[0]);
        foreach (var item in lineArray)
        {
            var line = item.Trim();
            if (line.Length > 0)
            {
                // Constructing each EquipData also reads or creates its save file, so this load
                // touches the disk once per row.
                EquipData posData = new EquipData(item.TrimEnd('\r'));
                list.Add(posData);
                continue;
            }
        }
        dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
    }
}
