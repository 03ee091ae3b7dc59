/*
 * Loads the MonsterData table, turning each 29-column row into a MonsterData record that mixes
 * numbers, enums, text and two list columns, and indexes the records by Id.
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

public class MonsterData : ZendaRaObject {

	public string Id;
	public string name;
	public string describe;
	public int count;
	public float bornGap;
	public CharacterType selfType;
	public float speedforward;
	public float speedback;
	public float speedwalk;
	public float warningDistance;
	public float speedwarning;
	public string warningAnim;
	/// <summary>
	/// Filled by TableUtil.LoadFloatArray from a single cell, so several distances share one column
	/// of the row.
	/// </summary>
	public float[] attackDistance;
	public string resourceFileName;
	public string attackId1;
	public float Probability1;
	public string attackId2;
	public float Probability2;
	public string specialAttackId;
	public float Probability3;
	public int clickCondition;
	public string headHit;
	public string bodyHit;
	public string legHit;
	public DeathType deathType;
	public float Mass;
	public string DeathSpecialEffect;
	public string[] deathTone;
	public string comein;

	public MonsterData() {}

	public MonsterData(string line) {
		var str = line.Split(new char[]{'\t'});
		Id = str[0];
		name = str[1];
		describe = str[2];
		// count uses int.Parse while bornGap beside it uses float.Parse, so only bornGap accepts a
		// value like 1.5.
		count = int.Parse(str[3]);
		bornGap = float.Parse(str[4], CultureInfo.InvariantCulture);
		// Enum columns parse as float and then truncate: "2" and "2.0" give value 2, "2.9" also
		// gives 2, and -0.5 becomes 0.
		selfType = (CharacterType)(int)float.Parse(str[5], CultureInfo.InvariantCulture);
		speedforward = float.Parse(str[6], CultureInfo.InvariantCulture);
		speedback = float.Parse(str[7], CultureInfo.InvariantCulture);
		speedwalk = float.Parse(str[8], CultureInfo.InvariantCulture);
		warningDistance = float.Parse(str[9], CultureInfo.InvariantCulture);
		speedwarning = float.Parse(str[10], CultureInfo.InvariantCulture);
		warningAnim = str[11];
		attackDistance = TableUtil.LoadFloatArray(str[12]);
		resourceFileName = str[13];
		attackId1 = str[14];
		// The three Probability cells are read as independent floats; nothing here checks their
		// range or their sum.
		Probability1 = float.Parse(str[15], CultureInfo.InvariantCulture);
		attackId2 = str[16];
		Probability2 = float.Parse(str[17], CultureInfo.InvariantCulture);
		specialAttackId = str[18];
		Probability3 = float.Parse(str[19], CultureInfo.InvariantCulture);
		clickCondition = int.Parse(str[20]);
		headHit = str[21];
		bodyHit = str[22];
		legHit = str[23];
		deathType = (DeathType)(int)float.Parse(str[24], CultureInfo.InvariantCulture);
		Mass = float.Parse(str[25], CultureInfo.InvariantCulture);
		DeathSpecialEffect = str[26];
		// Like attackDistance, a single cell expands into an array, here of strings.
		deathTone = TableUtil.LoadStringArray(str[27]);
		comein = str[28];
	}

}

public class MonsterDataManager {

	public static void GenerateData(out List<MonsterData> list, out Dictionary<string, MonsterData> dictionary) {
		list = new List<MonsterData>();
		dictionary = new Dictionary<string, MonsterData>();
		var prefix = PathUtil.GetTableDataPath();
		var fileName = "MonsterData";
		var filePath = string.Format("{0}{1}", prefix, fileName);
		var textAsset = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;
		var lines = textAsset.text.Split("\n"[0]);
		foreach(var line in lines) {
			var str = line.Trim();
			if (str.Length > 0) {
				// Rows are added in file order, so monsterDataList follows the table's line order.
				var data = new MonsterData(line.TrimEnd('\r'));
				list.Add(data);
			}
		}


		dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
	}

}
