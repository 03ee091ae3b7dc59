/*
 * Loads the tab-separated SignInData asset into sign-in reward rows, each giving an icon, a
 * diamond count and a gold count for an Id. The loader returns the rows in file order and indexed
 * by Id, skips blank lines and requires unique Ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using ZendaRa;
using LocalProto;

public class SignInData : ZendaRaObject
{
	public string Id;
	public string icon;
	public int diamondCount;
	public int goldCount;
	public SignInData()
	{
	}
	/// <summary>
	/// Reads columns 0 to 3. Both counts must be whole numbers, because int.Parse rejects values
	/// such as "10.0".
	/// </summary>
	public SignInData (string line)
	{
		string[] words = line.Split ('\t');
		Id = words[0];
		icon = words[1];
		diamondCount = int.Parse(words[2]);
		goldCount = int.Parse(words[3]);
	}
}
public class SignInDataManager
{
	public static void GenerateData(out List<SignInData> list, out Dictionary<string, SignInData> dictionary)
	{
		list = new List<SignInData>();
		dictionary = new Dictionary<string, SignInData>();
		
		string dataPath = PathUtil.GetTableDataPath();
			string fintPath = "SignInData";
			string path = string.Format ("{0}{1}", dataPath,fintPath);
			TextAsset o = Resources.Load (path, typeof(TextAsset)) as TextAsset;

        string[] allLines = o.text.Split ('\n');
		foreach (string line0 in allLines) {
			string line = line0.Trim();
			if (line.Length > 0){
				SignInData gt = new SignInData(line0.TrimEnd('\r'));
				list.Add(gt);
			}
			else{
				continue;
			}
		}
		dictionary = list.ToDictionary (dd => dd.Id, dd => dd);

	}
}
