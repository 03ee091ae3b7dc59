/*
 * Combines a read-only table with a save file for each record. Each row of ItemRecordData supplies
 * default values. The constructor then either saves those defaults to a file named after the row's
 * Id in Unity's persistent data folder, or replaces them with what that file already holds. After
 * loading, every property setter writes the whole record back to its file at once.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using ZendaRa;
using LitJson;
using Google.Protobuf;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ItemRecordData : ZendaRaObject {

	private string _Id;
	private ItemType _Type;
	private string _ItemID;
	private int _Quantity;
	private string filePath;

	public ItemRecordData() {}

	public ItemRecordData(string line) {
		var str = line.Split(new char[]{'\t'});
		_Id = str[0];
		_Type = (ItemType)(int)float.Parse(str[1], CultureInfo.InvariantCulture);
		_ItemID = str[2];
		_Quantity = int.Parse(str[3]);
		// filePath is fixed here from the table Id; neither ReadFromProtobuf nor the Id setter
		// recomputes it, so the file name stays tied to the original Id.
		filePath = Application.persistentDataPath + "/ItemRecordData_" + Id;
		if(!File.Exists(filePath)) {
			WriteToProtobuf();
		}else{
			// Replaces all four values, including _Id, with the saved ones, so the manager's
			// dictionary key is the saved Id.
			ReadFromProtobuf();
		}
	}
		
	public string Id {
		get{
			return _Id;
		}
		set{
			_Id = value;
			WriteToProtobuf();
		}
	}
	public ItemType Type {
		get{
			return _Type;
		}
		set{
			_Type = value;
			WriteToProtobuf();
		}
	}
	public string ItemID {
		get{
			return _ItemID;
		}
		set{
			_ItemID = value;
			WriteToProtobuf();
		}
	}
	public int Quantity {
		get{
			return _Quantity;
		}
		set{
			_Quantity = value;
			WriteToProtobuf();
		}
	}

	public void ReadFromProtobuf() {
		var bytes = File.ReadAllBytes(filePath);
		var proto = LocalProto.ItemRecordDataLocalPB.Parser.ParseFrom(bytes);
		_Id = proto.Id;
		_Type = (ItemType)proto.Type;
		_ItemID = proto.ItemID;
		_Quantity = proto.Quantity;
	}

	public void WriteToProtobuf() {
		var proto = new LocalProto.ItemRecordDataLocalPB();
		proto.Id = _Id;
		proto.Type = (int)_Type;
		proto.ItemID = _ItemID;
		proto.Quantity = _Quantity;
		byte[] bytes;
		using(var memoryStream = new MemoryStream())
		{
			// Serializes to memory first, then writes the bytes in one call, replacing the
			// previous file contents.
			proto.WriteTo(memoryStream);
			bytes = memoryStream.ToArray();
		}
		File.WriteAllBytes (filePath, bytes);
	}

}

public class ItemRecordDataManager {

	public static void GenerateData(out List<ItemRecordData> list, out Dictionary<string, ItemRecordData> dictionary) {
		list = new List<ItemRecordData>();
		dictionary = new Dictionary<string, ItemRecordData>();
		var prefix = PathUtil.GetTableDataPath();
		var fileName = "ItemRecordData";
		var filePath = string.Format("{0}{1}", prefix, fileName);
		var textAsset = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;
		var lines = textAsset.text.Split("\n"[0]);
		foreach(var line in lines) {
			var str = line.Trim();
			if (str.Length > 0) {
				var data = new ItemRecordData(line.TrimEnd('\r'));
				list.Add(data);
			}
		}


		dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
	}

}
