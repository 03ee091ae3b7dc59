/*
 * Loads weapon definitions from the tab-separated WeaponData asset and keeps each weapon's
 * ownership flag in a protocol-buffer file on the device. Most columns are combat and display
 * settings. Price and ad requirements are exposed read-only through the ZendaRaObject overrides,
 * and Own is the only value that changes and gets saved. The constructor reads or creates the save
 * file, and setting Own rewrites that file at once.
 */
using System;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Google.Protobuf;

using ZendaRa;
using LocalProto;

public class WeaponData : ZendaRaObject
{
	public string Id;
	public string[] iconName;
	public string gunName;
	public GunType Type;
	public int attackValue;
	public float fireRate;
	public int capasity;
	public float clipFedTime;
	public float minimumrecoil;
	public float maximumrecoil;
	public float recoilspeed;
	public float replyspeed;
	public Vector2 Referencepoint;
	public float distance;
	/// <summary>
	/// These cost and unlock values, including _AdsFinished, come only from the table and are never
	/// saved, so a table change applies on the next load.
	/// </summary>
	int _GoldNeed;
	int _DiamondNeed;
	int _AdsNeed;
	bool _PrivateAds;
	int _AdsFinished;
	string _IapProductId;
	public string skillID;
	bool _Own;
	ZendaRaObjectType _ObjectType;
	public bool Burst;
	string filePath;
	public WeaponData()
	{
	}
	public WeaponData (string line)
	{
		string[] words = line.Split ('\t');
		Id = words[0];
		iconName = TableUtil.LoadStringArray(words[1]);
		gunName = words[2];
		Type = (GunType)(int)float.Parse(words[3], CultureInfo.InvariantCulture);
		attackValue = int.Parse(words[4]);
		fireRate = float.Parse(words[5], CultureInfo.InvariantCulture);
		capasity = int.Parse(words[6]);
		clipFedTime = float.Parse(words[7], CultureInfo.InvariantCulture);
		minimumrecoil = float.Parse(words[8], CultureInfo.InvariantCulture);
		maximumrecoil = float.Parse(words[9], CultureInfo.InvariantCulture);
		recoilspeed = float.Parse(words[10], CultureInfo.InvariantCulture);
		replyspeed = float.Parse(words[11], CultureInfo.InvariantCulture);
		Referencepoint = TableUtil.LoadVector2(words[12]);
		distance = float.Parse(words[13], CultureInfo.InvariantCulture);
		_GoldNeed = int.Parse(words[14]);
		_DiamondNeed = int.Parse(words[15]);
		_AdsNeed = int.Parse(words[16]);
		// Any text other than exactly "0" counts as true, here and also for _Own and Burst.
		_PrivateAds = words[17]=="0"?false:true;
		_AdsFinished = int.Parse(words[18]);
		_IapProductId = words[19];
		skillID = words[20];
		_Own = words[21]=="0"?false:true;
		// The value is parsed as float and then truncated, so "2.0" gives type 2.
		_ObjectType = (ZendaRaObjectType)(int)float.Parse(words[22], CultureInfo.InvariantCulture);
		Burst = words[23]=="0"?false:true;
		// filePath is set before either branch because both branches use it, giving one file per
		// Id.
		filePath = UnityEngine.Application.persistentDataPath + "/WeaponData_" + Id;
		// The first run saves the table's Own value. Later runs replace it with the saved value,
		// so changing the Own column only affects devices that have no save file yet.
		if (!File.Exists(filePath))
		{
			WriteToProtobuf();
		}
		else
		{
 	    	ReadFromProtobuf();
		}
	}
	public override int GoldNeed
	{
		get
		{
			return _GoldNeed;
		}
	}

	public override int DiamondNeed
	{
		get
		{
			return _DiamondNeed;
		}
	}

	public override int AdsNeed
	{
		get
		{
			return _AdsNeed;
		}
	}

	public override bool PrivateAds
	{
		get
		{
			return _PrivateAds;
		}
	}

	public override int AdsFinished
	{
		get
		{
			return _AdsFinished;
		}
	}

	public override string IapProductId
	{
		get
		{
			return _IapProductId;
		}
	}

	/// <summary>
	/// Saves immediately on every assignment, even when the value is unchanged.
	/// </summary>
	public bool Own
	{
		set
		{
			_Own = value;
			WriteToProtobuf();
		}
		get
		{
			return _Own;
		}
	}

	public override ZendaRaObjectType ObjectType
	{
		get
		{
			return _ObjectType;
		}
	}

	public void ReadFromProtobuf()
	{
		var data = File.ReadAllBytes(filePath);
		var msg = WeaponDataLocalPB.Parser.ParseFrom(data);
		// Only Own is stored, and all other fields keep their table values.
		_Own = msg.Own;
	}
	public void WriteToProtobuf()
	{
		var msg = new WeaponDataLocalPB();
		msg.Own = _Own;
		var data = default(byte[]);
		using (var ms = new MemoryStream())
		{
			msg.WriteTo(ms);
			data = ms.ToArray();
		}
		File.WriteAllBytes(filePath, data);
	}}
public class WeaponDataManager
{
	public static void GenerateData(out List<WeaponData> list, out Dictionary<string, WeaponData> dictionary)
	{
		list = new List<WeaponData>();
		dictionary = new Dictionary<string, WeaponData>();
		
		string dataPath = PathUtil.GetTableDataPath();
			string fintPath = "WeaponData";
			string path = string.Format ("{0}{1}", dataPath,fintPath);
			TextAsset o = Resources.Load (path, typeof(TextAsset)) as TextAsset;

        string[] allLines = o.text.Split ('\n');
		foreach (string line0 in allLines) {
			string line = line0.Trim();
			if (line.Length > 0){
				WeaponData gt = new WeaponData(line0.TrimEnd('\r'));
				list.Add(gt);
			}
			else{
				continue;
			}
		}
		dictionary = list.ToDictionary (dd => dd.Id, dd => dd);

	}
}
