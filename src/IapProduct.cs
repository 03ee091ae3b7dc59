/*
 * Loads the IapProduct table into IapProduct records of six columns, keyed by Id, and reports each
 * record's object kind through the overridden ObjectType.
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

public class IapProduct : ZendaRaObject {

	public string Id;
	public string IapKey;
	public float Price;
	public string PriceTag;
	private ZendaRaObjectType _ObjectType;
	public string ObjectId;

	public IapProduct() {}

	public IapProduct(string line) {
		var str = line.Split(new char[]{'\t'});
		Id = str[0];
		IapKey = str[1];
		Price = float.Parse(str[2], CultureInfo.InvariantCulture);
		PriceTag = str[3];
		// The kind column goes through float first, so "3" and "3.0" both give enum value 3 and
		// 3.9 truncates to 3; the cast does not check that the number is a defined member.
		_ObjectType = (ZendaRaObjectType)(int)float.Parse(str[4], CultureInfo.InvariantCulture);
		ObjectId = str[5];
	}

	/// <summary>
	/// Returns the kind read from the row; a record made by the empty constructor returns the
	/// field's default, enum value 0.
	/// </summary>
	public override ZendaRaObjectType ObjectType{
		get{
			return _ObjectType;
		}
	}

}

public class IapProductManager {

	public static void GenerateData(out List<IapProduct> list, out Dictionary<string, IapProduct> dictionary) {
		list = new List<IapProduct>();
		dictionary = new Dictionary<string, IapProduct>();
		var prefix = PathUtil.GetTableDataPath();
		var fileName = "IapProduct";
		var filePath = string.Format("{0}{1}", prefix, fileName);
		var textAsset = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;
		var lines = textAsset.text.Split("\n"[0]);
		foreach(var line in lines) {
			var str = line.Trim();
			if (str.Length > 0) {
				var data = new IapProduct(line.TrimEnd('\r'));
				list.Add(data);
			}
		}


		dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
	}

}
