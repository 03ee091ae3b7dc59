/*
 * Builds projectile definitions from the tab-separated ProjectileData text asset found under the
 * table data path. ProjectileDataManager.GenerateData loads that asset and turns each non-blank
 * line into a ProjectileData through the line constructor. It returns the rows in file order and
 * also a lookup keyed by Id.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using ZendaRa;
using LocalProto;

public class ProjectileData : ZendaRaObject
{
	public string Id;
	public PathType pathType;
	public AttackTeamType attackTeamType;
	public AttackTargetType attackTargetType;
	public RotateType rotateType;
	public PassThroughType passThroughType;
	public int passnumber;
	public Vector2 projectileOffset;
	public BoxType boxType;
	public Vector2 projectileBoxSize;
	public float degree;
	public Vector2 particleOffset;
	public float delayTime;
	public float distance;
	public float speed;
	public float parentShiftTime;
	public float parentShift;
	public string resourcePath;
	public float particleLayerFactor;
	public int damageLength;
	public string damageBoxs;
	public string toneId;
	public string launchEffectName;
	public bool groundRemain;
	public ProjectileData()
	{
	}
	/// <summary>
	/// Reads fixed columns 0 to 23, so the table's column order must match exactly, and a row with
	/// fewer than 24 fields throws IndexOutOfRangeException.
	/// </summary>
	public ProjectileData (string line)
	{
		string[] words = line.Split ('\t');
		Id = words[0];
		// Enum columns are parsed as float and then truncated to int before the cast, so "3" and
		// "3.0" both give 3, and "2.7" gives 2.
		pathType = (PathType)(int)float.Parse(words[1], CultureInfo.InvariantCulture);
		attackTeamType = (AttackTeamType)(int)float.Parse(words[2], CultureInfo.InvariantCulture);
		attackTargetType = (AttackTargetType)(int)float.Parse(words[3], CultureInfo.InvariantCulture);
		rotateType = (RotateType)(int)float.Parse(words[4], CultureInfo.InvariantCulture);
		passThroughType = (PassThroughType)(int)float.Parse(words[5], CultureInfo.InvariantCulture);
		passnumber = int.Parse(words[6]);
		projectileOffset = TableUtil.LoadVector2(words[7]);
		boxType = (BoxType)(int)float.Parse(words[8], CultureInfo.InvariantCulture);
		projectileBoxSize = TableUtil.LoadVector2(words[9]);
		degree = float.Parse(words[10], CultureInfo.InvariantCulture);
		particleOffset = TableUtil.LoadVector2(words[11]);
		delayTime = float.Parse(words[12], CultureInfo.InvariantCulture);
		distance = float.Parse(words[13], CultureInfo.InvariantCulture);
		speed = float.Parse(words[14], CultureInfo.InvariantCulture);
		parentShiftTime = float.Parse(words[15], CultureInfo.InvariantCulture);
		parentShift = float.Parse(words[16], CultureInfo.InvariantCulture);
		resourcePath = words[17];
		particleLayerFactor = float.Parse(words[18], CultureInfo.InvariantCulture);
		damageLength = int.Parse(words[19]);
		damageBoxs = words[20];
		toneId = words[21];
		launchEffectName = words[22];
		// Any text other than exactly "0" counts as true.
		groundRemain = words[23]=="0"?false:true;
	}
}
public class ProjectileDataManager
{
	public static void GenerateData(out List<ProjectileData> list, out Dictionary<string, ProjectileData> dictionary)
	{
		list = new List<ProjectileData>();
		dictionary = new Dictionary<string, ProjectileData>();
		
		string dataPath = PathUtil.GetTableDataPath();
			string fintPath = "ProjectileData";
			string path = string.Format ("{0}{1}", dataPath,fintPath);
			TextAsset o = Resources.Load (path, typeof(TextAsset)) as TextAsset;

        string[] allLines = o.text.Split ('\n');
		foreach (string line0 in allLines) {
			// Trim removes the '\r' left by CRLF line endings and turns whitespace-only lines into
			// empty ones, which are skipped. The row itself loses only its '\r', so empty first or
			// last columns keep their places.
			string line = line0.Trim();
			if (line.Length > 0){
				ProjectileData gt = new ProjectileData(line0.TrimEnd('\r'));
				list.Add(gt);
			}
			else{
				continue;
			}
		}
		// ToDictionary throws ArgumentException if two rows share an Id.
		dictionary = list.ToDictionary (dd => dd.Id, dd => dd);

	}
}
