/*
 * Keeps one player record per Profile table row in step with a save file in Unity's persistent
 * data folder. The table row supplies starting values. The constructor writes them out on first
 * run, or replaces them with the saved record on later runs. Every property setter then saves the
 * whole record at once, and the Gold and AdsCount setters also notify listeners after saving.
 * String arrays are stored in the save as single strings through TableUtil and turned back into
 * arrays on load.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using ZendaRa;
using LitJson;
using Google.Protobuf;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Profile : ZendaRaObject {

	private string _Id;
	private string[] _HadWeaponId;
	private string[] _HadEquipId;
	private string[] _WeaponId;
	private string[] _EquipId;
	private string[] _ReceivedId;
	private string _MainMissionProgress;
	private string _BranchMissionProgress;
	private string[] _PropertyId;
	private int _Gold;
	/// <summary>
	/// Public delegate field: subscribe with +=, because plain assignment replaces every earlier
	/// listener.
	/// </summary>
	public System.Action<int> goldRefreshEvent;
	private int _AdsCount;
	public System.Action adsRefreshEvent;
	private string filePath;

	public Profile() {}

	public Profile(string line) {
		var str = line.Split(new char[]{'\t'});
		_Id = str[0];
		_HadWeaponId = TableUtil.LoadStringArray(str[1]);
		_HadEquipId = TableUtil.LoadStringArray(str[2]);
		_WeaponId = TableUtil.LoadStringArray(str[3]);
		_EquipId = TableUtil.LoadStringArray(str[4]);
		_ReceivedId = TableUtil.LoadStringArray(str[5]);
		_MainMissionProgress = str[6];
		_BranchMissionProgress = str[7];
		_PropertyId = TableUtil.LoadStringArray(str[8]);
		_Gold = int.Parse(str[9]);
		_AdsCount = int.Parse(str[10]);
		// The path is built once from the table Id and never recomputed, so changing Id later
		// still writes to this same file.
		filePath = Application.persistentDataPath + "/Profile_" + Id;
		if(!File.Exists(filePath)) {
			WriteToProtobuf();
		}else{
			// Overwrites every field, Id included, with the saved values, so edits to the table's
			// starting values have no effect once a save file exists.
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
	/// <summary>
	/// Only assigning a new array saves. Changing an element of the returned array updates memory
	/// but writes nothing until some setter runs.
	/// </summary>
	public string[] HadWeaponId {
		get{
			return _HadWeaponId;
		}
		set{
			_HadWeaponId = value;
			WriteToProtobuf();
		}
	}
	public string[] HadEquipId {
		get{
			return _HadEquipId;
		}
		set{
			_HadEquipId = value;
			WriteToProtobuf();
		}
	}
	public string[] WeaponId {
		get{
			return _WeaponId;
		}
		set{
			_WeaponId = value;
			WriteToProtobuf();
		}
	}
	public string[] EquipId {
		get{
			return _EquipId;
		}
		set{
			_EquipId = value;
			WriteToProtobuf();
		}
	}
	public string[] ReceivedId {
		get{
			return _ReceivedId;
		}
		set{
			_ReceivedId = value;
			WriteToProtobuf();
		}
	}
	public string MainMissionProgress {
		get{
			return _MainMissionProgress;
		}
		set{
			_MainMissionProgress = value;
			WriteToProtobuf();
		}
	}
	public string BranchMissionProgress {
		get{
			return _BranchMissionProgress;
		}
		set{
			_BranchMissionProgress = value;
			WriteToProtobuf();
		}
	}
	public string[] PropertyId {
		get{
			return _PropertyId;
		}
		set{
			_PropertyId = value;
			WriteToProtobuf();
		}
	}
	/// <summary>
	/// Saves before invoking goldRefreshEvent, so listeners see the new value both in memory and on
	/// disk. The event fires on every assignment, even one that leaves the amount unchanged.
	/// </summary>
	public int Gold {
		get{
			return _Gold;
		}
		set{
			_Gold = value;
			WriteToProtobuf();
			if(goldRefreshEvent != null) {
				goldRefreshEvent.Invoke(_Gold);
			}
		}
	}
	public int AdsCount {
		get{
			return _AdsCount;
		}
		set{
			_AdsCount = value;
			WriteToProtobuf();
			if(adsRefreshEvent != null) {
				adsRefreshEvent.Invoke ();
			}
		}
	}

	/// <summary>
	/// Expects the file to parse as ProfileLocalPB; a parse failure propagates as an exception out
	/// of the constructor.
	/// </summary>
	public void ReadFromProtobuf() {
		var bytes = File.ReadAllBytes(filePath);
		var proto = LocalProto.ProfileLocalPB.Parser.ParseFrom(bytes);
		_Id = proto.Id;
		_HadWeaponId = TableUtil.LoadStringArray(proto.HadWeaponId);
		_HadEquipId = TableUtil.LoadStringArray(proto.HadEquipId);
		_WeaponId = TableUtil.LoadStringArray(proto.WeaponId);
		_EquipId = TableUtil.LoadStringArray(proto.EquipId);
		_ReceivedId = TableUtil.LoadStringArray(proto.ReceivedId);
		_MainMissionProgress = proto.MainMissionProgress;
		_BranchMissionProgress = proto.BranchMissionProgress;
		_PropertyId = TableUtil.LoadStringArray(proto.PropertyId);
		_Gold = proto.Gold;
		_AdsCount = proto.AdsCount;
	}

	/// <summary>
	/// Rebuilds the whole message from all eleven fields on each call, so a single setter costs a
	/// full file rewrite.
	/// </summary>
	public void WriteToProtobuf() {
		var proto = new LocalProto.ProfileLocalPB();
		proto.Id = _Id;
		proto.HadWeaponId = TableUtil.ToString(_HadWeaponId);
		proto.HadEquipId = TableUtil.ToString(_HadEquipId);
		proto.WeaponId = TableUtil.ToString(_WeaponId);
		proto.EquipId = TableUtil.ToString(_EquipId);
		proto.ReceivedId = TableUtil.ToString(_ReceivedId);
		proto.MainMissionProgress = _MainMissionProgress;
		proto.BranchMissionProgress = _BranchMissionProgress;
		proto.PropertyId = TableUtil.ToString(_PropertyId);
		proto.Gold = _Gold;
		proto.AdsCount = _AdsCount;
		byte[] bytes;
		using(var memoryStream = new MemoryStream())
		{
			proto.WriteTo(memoryStream);
			bytes = memoryStream.ToArray();
		}
		File.WriteAllBytes (filePath, bytes);
	}

}

public class ProfileManager {

	public static void GenerateData(out List<Profile> list, out Dictionary<string, Profile> dictionary) {
		list = new List<Profile>();
		dictionary = new Dictionary<string, Profile>();
		var prefix = PathUtil.GetTableDataPath();
		var fileName = "Profile";
		var filePath = string.Format("{0}{1}", prefix, fileName);
		var textAsset = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;
		var lines = textAsset.text.Split("\n"[0]);
		foreach(var line in lines) {
			var str = line.Trim();
			if (str.Length > 0) {
				var data = new Profile(line.TrimEnd('\r'));
				list.Add(data);
			}
		}


		dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
	}

}
