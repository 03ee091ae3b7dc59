/*
 * Reads the GlobalData table into named float values, one GlobalData per non-blank line, collected
 * into a list and an Id-keyed dictionary.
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

public class GlobalData : ZendaRaObject {

	public string Id;
	public float value;

	public GlobalData() {}

	public GlobalData(string line) {
		var str = line.Split(new char[]{'\t'});
		Id = str[0];
		// Parsed with the invariant culture, so a cell like 0.25 reads as 0.25f on any device
		// locale; a row without a second column throws IndexOutOfRangeException.
		value = float.Parse(str[1], CultureInfo.InvariantCulture);
	}

}

public class GlobalDataManager {

	public static void GenerateData(out List<GlobalData> list, out Dictionary<string, GlobalData> dictionary) {
		list = new List<GlobalData>();
		dictionary = new Dictionary<string, GlobalData>();
		var prefix = PathUtil.GetTableDataPath();
		var fileName = "GlobalData";
		var filePath = string.Format("{0}{1}", prefix, fileName);
		var textAsset = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;
		var lines = textAsset.text.Split("\n"[0]);
		foreach(var line in lines) {
			var str = line.Trim();
			if (str.Length > 0) {
				var data = new GlobalData(line.TrimEnd('\r'));
				list.Add(data);
			}
		}


		dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
	}

}
