/*
 * Loads the tab-separated RechargeData asset into diamond pack rows. Each row pairs an Id with a
 * diamond count and a rechargeId, and the rows come back as a list in file order plus a dictionary
 * keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using ZendaRa;
using LocalProto;

public class RechargeData : ZendaRaObject
{
	public string Id;
	public int diamondCount;
	public string rechargeId;
	public RechargeData()
	{
	}
	/// <summary>
	/// Uses only columns 0 to 2 and ignores any extra columns. A diamond count that is not a whole
	/// number makes int.Parse throw FormatException.
	/// </summary>
	public RechargeData (string line)
	{
		string[] words = line.Split ('\t');
		Id = words[0];
		diamondCount = int.Parse(words[1]);
		rechargeId = words[2];
	}
}
public class RechargeDataManager
{
	public static void GenerateData(out List<RechargeData> list, out Dictionary<string, RechargeData> dictionary)
	{
		list = new List<RechargeData>();
		dictionary = new Dictionary<string, RechargeData>();
		
		string dataPath = PathUtil.GetTableDataPath();
			string fintPath = "RechargeData";
			string path = string.Format ("{0}{1}", dataPath,fintPath);
			TextAsset o = Resources.Load (path, typeof(TextAsset)) as TextAsset;

        string[] allLines = o.text.Split ('\n');
		foreach (string line0 in allLines) {
			string line = line0.Trim();
			if (line.Length > 0){
				RechargeData gt = new RechargeData(line0.TrimEnd('\r'));
				list.Add(gt);
			}
			else{
				continue;
			}
		}
		// A repeated Id makes ToDictionary throw, so Ids must be unique across the file.
		dictionary = list.ToDictionary (dd => dd.Id, dd => dd);

	}
}
