/*
 * Turns each row of the tab-separated GuideData table into a GuideData record of 21 columns in
 * fixed order, then indexes the records by their first column.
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

public class GuideData : ZendaRaObject {

	public string Id;
	public string NextID;
	public bool Type;
	public int ActivateCondition;
	public string ConditionCount;
	public string IDCanBeEnded;
	public string IDJump;
	public bool touchButton;
	public string imagePath;
	public string AreaName;
	public bool haveAHand;
	public float handRotate;
	public int handOffsetX;
	public int handOffsetY;
	public bool haveAConverstation;
	public int converstationOffsetX;
	public int converstationOffsetY;
	public bool converstationRotate;
	public string converstationContext;
	public bool haveAMask;
	public bool isMaskOpaque;

	public GuideData() {}

	public GuideData(string line) {
		var str = line.Split(new char[]{'\t'});
		Id = str[0];
		NextID = str[1];
		// Flag columns are false only for the exact text "0"; "1", an empty cell or any other text
		// gives true.
		Type = str[2] == "0" ? false : true;
		// int.Parse rejects decimals, so a cell written as 3.0 throws FormatException here, unlike
		// the float-backed columns.
		ActivateCondition = int.Parse(str[3]);
		ConditionCount = str[4];
		IDCanBeEnded = str[5];
		IDJump = str[6];
		touchButton = str[7] == "0" ? false : true;
		imagePath = str[8];
		AreaName = str[9];
		haveAHand = str[10] == "0" ? false : true;
		handRotate = float.Parse(str[11], CultureInfo.InvariantCulture);
		handOffsetX = int.Parse(str[12]);
		handOffsetY = int.Parse(str[13]);
		haveAConverstation = str[14] == "0" ? false : true;
		converstationOffsetX = int.Parse(str[15]);
		converstationOffsetY = int.Parse(str[16]);
		converstationRotate = str[17] == "0" ? false : true;
		converstationContext = str[18];
		haveAMask = str[19] == "0" ? false : true;
		isMaskOpaque = str[20] == "0" ? false : true;
	}

}

public class GuideDataManager {

	public static void GenerateData(out List<GuideData> list, out Dictionary<string, GuideData> dictionary) {
		list = new List<GuideData>();
		dictionary = new Dictionary<string, GuideData>();
		var prefix = PathUtil.GetTableDataPath();
		var fileName = "GuideData";
		var filePath = string.Format("{0}{1}", prefix, fileName);
		var textAsset = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;
		var lines = textAsset.text.Split("\n"[0]);
		foreach(var line in lines) {
			// Trim, which also strips tabs and carriage returns, only decides whether a line is
			// blank. The row is built from the untrimmed line with just a trailing \r removed, so
			// leading cells keep their column positions; "g1\tg2\t1\r" reaches the constructor as
			// "g1\tg2\t1".
			var str = line.Trim();
			if (str.Length > 0) {
				var data = new GuideData(line.TrimEnd('\r'));
				list.Add(data);
			}
		}


		// ToDictionary throws ArgumentException when two rows share an Id, so Ids in this table
		// must be unique.
		dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
	}

}
