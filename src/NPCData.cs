/*
 * Loads the NPCData table into NPCData records of nine columns, three of them integers and one a
 * float, and indexes them by Id.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;

using ZendaRa;
using LitJson;
using Google.Protobuf;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class NPCData : ZendaRaObject {

	public string Id;
	public string characterId;
	public int attack;
	public int defence;
	public int hp;
	public string aiId;
	public string skinName;
	public string dropPackageId;
	public float dropChance;

	public NPCData() {}

	public NPCData(string line) {
		var str = line.Split(new char[]{'\t'});
		Id = str[0];
		characterId = str[1];
		// attack, defence and hp must be whole numbers; a cell like 10.0 throws FormatException.
		attack = int.Parse(str[2]);
		defence = int.Parse(str[3]);
		hp = int.Parse(str[4]);
		aiId = str[5];
		skinName = str[6];
		dropPackageId = str[7];
		// Read with the invariant culture, so 0.5 means one half whatever the device's decimal
		// separator.
		dropChance = float.Parse(str[8], CultureInfo.InvariantCulture);
	}

}

public class NPCDataManager {

	public static void GenerateData(out List<NPCData> list, out Dictionary<string, NPCData> dictionary) {
		list = new List<NPCData>();
		dictionary = new Dictionary<string, NPCData>();
		var prefix = PathUtil.GetTableDataPath();
		var fileName = "NPCData";
		var filePath = string.Format("{0}{1}", prefix, fileName);
		var textAsset = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;
		var lines = textAsset.text.Split("\n"[0]);
		foreach(var line in lines) {
			var str = line.Trim();
			if (str.Length > 0) {
				// A row with fewer than nine cells throws IndexOutOfRangeException here and stops
				// the whole load; extra cells are ignored.
				var data = new NPCData(line.TrimEnd('\r'));
				list.Add(data);
			}
		}


		dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
	}

}
