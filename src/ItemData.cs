/*
 * Loads the ItemData table into ItemData records of eleven columns, keyed by Id, combining text,
 * enum, number and flag cells from each row.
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

public class ItemData : ZendaRaObject {

	public string Id;
	public ItemType Type;
	public string Name;
	public string Description;
	public bool CanUse;
	public ItemEffectType Effect;
	public float EffectCount;
	public bool CanCompound;
	public string CompoundId;
	public bool CanOverly;
	public int OverlyLine;

	public ItemData() {}

	public ItemData(string line) {
		var str = line.Split(new char[]{'\t'});
		Id = str[0];
		Type = (ItemType)(int)float.Parse(str[1], CultureInfo.InvariantCulture);
		Name = str[2];
		Description = str[3];
		CanUse = str[4] == "0" ? false : true;
		Effect = (ItemEffectType)(int)float.Parse(str[5], CultureInfo.InvariantCulture);
		// EffectCount keeps fractions, unlike the enum columns, which truncate, so 1.5 stays 1.5f.
		EffectCount = float.Parse(str[6], CultureInfo.InvariantCulture);
		CanCompound = str[7] == "0" ? false : true;
		CompoundId = str[8];
		CanOverly = str[9] == "0" ? false : true;
		// The last column must be a plain integer. An empty cell makes int.Parse throw
		// FormatException, which aborts the whole table load inside the manager.
		OverlyLine = int.Parse(str[10]);
	}

}

public class ItemDataManager {

	public static void GenerateData(out List<ItemData> list, out Dictionary<string, ItemData> dictionary) {
		list = new List<ItemData>();
		dictionary = new Dictionary<string, ItemData>();
		var prefix = PathUtil.GetTableDataPath();
		var fileName = "ItemData";
		var filePath = string.Format("{0}{1}", prefix, fileName);
		var textAsset = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;
		var lines = textAsset.text.Split("\n"[0]);
		foreach(var line in lines) {
			var str = line.Trim();
			if (str.Length > 0) {
				var data = new ItemData(line.TrimEnd('\r'));
				list.Add(data);
			}
		}


		// Built after the loop from the finished list, so a duplicate Id fails only once every row
		// has already been parsed.
		dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
	}

}
