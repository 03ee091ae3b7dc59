/*
 * Loads stage rows from the tab-separated StageData asset and pairs each row with a small
 * protocol-buffer file on the device that holds its changeable state. The table supplies enemy
 * lists, the next stage, four property slots with positions, four branch doors and the map. Only
 * the four PropertyId values and Clear change at runtime. Each StageData reads or creates its save
 * file when it is built, and every setter rewrites the whole file straight away.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Google.Protobuf;

using ZendaRa;
using LocalProto;

public class StageData : ZendaRaObject
{
	public string Id;
	public string[] opponentunitListPre;
	public string[] opponentunitListLoop;
	public string nextStageId;
	/// <summary>
	/// The four PropertyId fields and _Clear are the only values saved to the device file; every
	/// other field comes from the table alone.
	/// </summary>
	string _PropertyId1;
	public Vector2 position1;
	string _PropertyId2;
	public Vector2 position2;
	string _PropertyId3;
	public Vector2 position3;
	string _PropertyId4;
	public Vector2 position4;
	public string branchId1;
	public Vector2 door1;
	public string openCondition1;
	public string branchId2;
	public Vector2 door2;
	public string openCondition2;
	public string branchId3;
	public Vector2 door3;
	public string openCondition3;
	public string branchId4;
	public Vector2 door4;
	public string openCondition4;
	public string map;
	public string Grade;
	bool _Clear;
	string filePath;
	public StageData()
	{
	}
	public StageData (string line)
	{
		string[] words = line.Split ('\t');
		Id = words[0];
		opponentunitListPre = TableUtil.LoadStringArray(words[1]);
		opponentunitListLoop = TableUtil.LoadStringArray(words[2]);
		nextStageId = words[3];
		_PropertyId1 = words[4];
		position1 = TableUtil.LoadVector2(words[5]);
		_PropertyId2 = words[6];
		position2 = TableUtil.LoadVector2(words[7]);
		_PropertyId3 = words[8];
		position3 = TableUtil.LoadVector2(words[9]);
		_PropertyId4 = words[10];
		position4 = TableUtil.LoadVector2(words[11]);
		branchId1 = words[12];
		door1 = TableUtil.LoadVector2(words[13]);
		openCondition1 = words[14];
		branchId2 = words[15];
		door2 = TableUtil.LoadVector2(words[16]);
		openCondition2 = words[17];
		branchId3 = words[18];
		door3 = TableUtil.LoadVector2(words[19]);
		openCondition3 = words[20];
		branchId4 = words[21];
		door4 = TableUtil.LoadVector2(words[22]);
		openCondition4 = words[23];
		map = words[24];
		Grade = words[25];
		// This is the table's starting value, and a saved value may replace it a few lines below.
		_Clear = words[26]=="0"?false:true;
		// filePath must be set before either branch, because both branches use it. The path is
		// built from Id, so two rows with the same Id share one file.
		filePath = UnityEngine.Application.persistentDataPath + "/StageData_" + Id;
		// On first run the table values are written out as the starting save. On later runs the
		// saved PropertyId1 to 4 and Clear replace the table values, so table edits to those five
		// columns do not reach a device that already has a save file.
		if (!File.Exists(filePath))
		{
			WriteToProtobuf();
		}
		else
		{
 	    	ReadFromProtobuf();
		}
	}
	/// <summary>
	/// Every setter writes all five saved values at once, so setting two properties performs two
	/// full file writes.
	/// </summary>
	public string PropertyId1
	{
		set
		{
			_PropertyId1 = value;
			WriteToProtobuf();
		}
		get
		{
			return _PropertyId1;
		}
	}

	public string PropertyId2
	{
		set
		{
			_PropertyId2 = value;
			WriteToProtobuf();
		}
		get
		{
			return _PropertyId2;
		}
	}

	public string PropertyId3
	{
		set
		{
			_PropertyId3 = value;
			WriteToProtobuf();
		}
		get
		{
			return _PropertyId3;
		}
	}

	public string PropertyId4
	{
		set
		{
			_PropertyId4 = value;
			WriteToProtobuf();
		}
		get
		{
			return _PropertyId4;
		}
	}

	public bool Clear
	{
		set
		{
			_Clear = value;
			WriteToProtobuf();
		}
		get
		{
			return _Clear;
		}
	}

	/// <summary>
	/// The constructor calls this only after File.Exists succeeds. The bytes must parse as
	/// StageDataLocalPB, or ParseFrom throws.
	/// </summary>
	public void ReadFromProtobuf()
	{
		var data = File.ReadAllBytes(filePath);
		var msg = StageDataLocalPB.Parser.ParseFrom(data);
		_PropertyId1 = msg.PropertyId1;
		_PropertyId2 = msg.PropertyId2;
		_PropertyId3 = msg.PropertyId3;
		_PropertyId4 = msg.PropertyId4;
		_Clear = msg.Clear;
	}
	/// <summary>
	/// Serializes into memory first and then writes with File.WriteAllBytes, which replaces any
	/// earlier save completely.
	/// </summary>
	public void WriteToProtobuf()
	{
		var msg = new StageDataLocalPB();
		msg.PropertyId1 = _PropertyId1;
		msg.PropertyId2 = _PropertyId2;
		msg.PropertyId3 = _PropertyId3;
		msg.PropertyId4 = _PropertyId4;
		msg.Clear = _Clear;
		var data = default(byte[]);
		using (var ms = new MemoryStream())
		{
			msg.WriteTo(ms);
			data = ms.ToArray();
		}
		File.WriteAllBytes(filePath, data);
	}}
public class StageDataManager
{
	public static void GenerateData(out List<StageData> list, out Dictionary<string, StageData> dictionary)
	{
		list = new List<StageData>();
		dictionary = new Dictionary<string, StageData>();
		
		string dataPath = PathUtil.GetTableDataPath();
			string fintPath = "StageData";
			string path = string.Format ("{0}{1}", dataPath,fintPath);
			TextAsset o = Resources.Load (path, typeof(TextAsset)) as TextAsset;

        string[] allLines = o.text.Split ('\n');
		foreach (string line0 in allLines) {
			string line = line0.Trim();
			if (line.Length > 0){
				StageData gt = new StageData(line0.TrimEnd('\r'));
				list.Add(gt);
			}
			else{
				continue;
			}
		}
		dictionary = list.ToDictionary (dd => dd.Id, dd => dd);

	}
}
