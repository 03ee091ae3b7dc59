/*
 * Combines one row of the equipment table with a small save file kept for each item. The line
 * constructor fills the fields from 17 tab-separated columns and then builds filePath from the Id
 * under Application.persistentDataPath. If that file is missing, it writes the current Id and Own
 * flag as an EquipDataLocalPB message; otherwise it reads them back, so a saved Own value replaces
 * the table's. The Id and Own setters rewrite the file at once, while the cost, ads, product and
 * object type overrides only return table values.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Google.Protobuf;
using ZendaRa;

public class EquipData : ZendaRaObject
{
    // id
    private string _Id;

    // icon名字
    public string[] iconName;
    // 名字
    public string name;
    // 描述
    public string description;
    private bool _Own;
    // 部位
    public EquipPartType position;
    // 属性类型一
    public EquipPropertyType propertyType1;
    // 属性值一
    public float property1;
    // 属性类型二
    public EquipPropertyType propertyType2;
    // 属性值二
    public float property2;
    // 金币花费
    private int _GoldNeed;
    // 钻石花费
    private int _DiamondNeed;
    // 看广告要求 广告看玩几次
    private int _AdsNeed;
    // 是否是专用广告
    private bool _PrivateAds;
    // 专用广告玩后结果
    private int _AdsFinished;
    // 充值项目Id
    private string _IapProductId;
    // 物体类型
    private ZendaRaObjectType _ObjectType;
    // 数据文件路径，本地文件
    private string filePath;

    public EquipData()
    {

    }

    public EquipData(string line)
    {
        var tokens = line.Split('\t');
        this._Id = (tokens[0]);
        this.iconName = ZendaRa.TableUtil.LoadStringArray(tokens[1]);
        this.name = tokens[2];
        this.description = tokens[3];
        this._Own = tokens[4] == "0" ? false : true;
        this.position = (EquipPartType)((int)(float.Parse(tokens[5], CultureInfo.InvariantCulture)));
        this.propertyType1 = (EquipPropertyType)((int)(float.Parse(tokens[6], CultureInfo.InvariantCulture)));
        this.property1 = float.Parse(tokens[7], CultureInfo.InvariantCulture);
        this.propertyType2 = (EquipPropertyType)((int)(float.Parse(tokens[8], CultureInfo.InvariantCulture)));
        this.property2 = float.Parse(tokens[9], CultureInfo.InvariantCulture);
        this._GoldNeed = (int.Parse(tokens[10]));
        this._DiamondNeed = (int.Parse(tokens[11]));
        this._AdsNeed = (int.Parse(tokens[12]));
        this._PrivateAds = tokens[13] == "0" ? false : true;
        this._AdsFinished = (int.Parse(tokens[14]));
        this._IapProductId = (tokens[15]);
        this._ObjectType = (ZendaRaObjectType)((int)(float.Parse(tokens[16], CultureInfo.InvariantCulture)));
        // This must be set before the branch below because both protobuf methods use it. For an Id
        // of "7" the file is EquipData_7 in the persistent data folder.
        filePath = Application.persistentDataPath + "/EquipData_" + Id;
        // 检查文件是否存在，如果不存在则制作本地数据
        if (!File.Exists(filePath))
        {
            this.WriteToProtobuf();
        }
        else
        {
            // Reading overwrites _Id as well as _Own, so when a save file exists its stored values
            // take the place of columns 0 and 4.
            this.ReadFromProtobuf();
        }
    }

    public string Id
    {
        get
        {
            return _Id;
        }
        set
        {
            _Id = value;
            // filePath is not recomputed here, so the new Id is written into the file named after
            // the Id given at construction.
            this.WriteToProtobuf();
        }
    }

    public bool Own
    {
        get
        {
            return _Own;
        }
        set
        {
            _Own = value;
            this.WriteToProtobuf();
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

    public override ZendaRaObjectType ObjectType
    {
        get
        {
            return _ObjectType;
        }
    }

    public void ReadFromProtobuf()
    {
        byte[] bytearray = File.ReadAllBytes(filePath);
        // Only Id and Own are restored from the message; every other field keeps the value parsed
        // from the table line.
        LocalProto.EquipDataLocalPB data = LocalProto.EquipDataLocalPB.Parser.ParseFrom(bytearray);
        this._Id = data.Id;
        this._Own = data.Own;
    }

    public void WriteToProtobuf()
    {
        LocalProto.EquipDataLocalPB data = new LocalProto.EquipDataLocalPB();
        data.Id = this._Id;
        data.Own = this._Own;
        byte[] bytearray;
        using (var memoryStream = new MemoryStream())
        {
            data.WriteTo(memoryStream);
            bytearray = memoryStream.ToArray();
        }
        // WriteAllBytes replaces any existing file completely, so each save holds just the latest
        // Id and Own.
        File.WriteAllBytes(filePath, bytearray);
    }
}
