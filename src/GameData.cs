/*
 * Keeps every loaded game table in memory twice, as a list in file order and as a dictionary keyed
 * by string, and exposes them through a static Instance. Init is the only entry point. It
 * publishes this object as Instance, then asks each table's manager in turn to build the pair for
 * its table, storing the results straight into the matching public fields through out parameters.
 */
using System.Collections.Generic;

using ZendaRa;
using LitJson;
using Google.Protobuf;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// Nothing here runs on Unity's own lifecycle callbacks, so every table stays null until some
/// caller invokes Init.
/// </summary>
public class GameData : MonoBehaviour {

	/// <summary>
	/// Set at the start of Init, before any table is loaded, so it already points here while later
	/// fields are still null; nothing in this class clears it.
	/// </summary>
	public static GameData Instance;

	/// <summary>
	/// Each table gets a list and a dictionary; in the managers shown here both hold the same row
	/// objects, so a change made through one is visible through the other.
	/// </summary>
	public List<AIData> aIDataList;
	public Dictionary<string, AIData> aIDataDictionary;

	public List<BuffData> buffDataList;
	public Dictionary<string, BuffData> buffDataDictionary;

	public List<IapProduct> iapProductList;
	public Dictionary<string, IapProduct> iapProductDictionary;

	public List<NPCData> nPCDataList;
	public Dictionary<string, NPCData> nPCDataDictionary;

	public List<Profile> profileList;
	public Dictionary<string, Profile> profileDictionary;

	public List<SignInData> signInDataList;
	public Dictionary<string, SignInData> signInDataDictionary;

	public List<RechargeData> rechargeDataList;
	public Dictionary<string, RechargeData> rechargeDataDictionary;

	public List<GlobalData> globalDataList;
	public Dictionary<string, GlobalData> globalDataDictionary;

	public List<StageData> stageDataList;
	public Dictionary<string, StageData> stageDataDictionary;

	public List<ComposeData> composeDataList;
	public Dictionary<string, ComposeData> composeDataDictionary;

	public List<GuideData> guideDataList;
	public Dictionary<string, GuideData> guideDataDictionary;

	public List<MonsterData> monsterDataList;
	public Dictionary<string, MonsterData> monsterDataDictionary;

	public List<AttackData> attackDataList;
	public Dictionary<string, AttackData> attackDataDictionary;

	public List<DropPackageData> dropPackageDataList;
	public Dictionary<string, DropPackageData> dropPackageDataDictionary;

	public List<WeaponData> weaponDataList;
	public Dictionary<string, WeaponData> weaponDataDictionary;

	public List<DamageBoxData> damageBoxDataList;
	public Dictionary<string, DamageBoxData> damageBoxDataDictionary;

	public List<ItemData> itemDataList;
	public Dictionary<string, ItemData> itemDataDictionary;

	public List<ItemRecordData> itemRecordDataList;
	public Dictionary<string, ItemRecordData> itemRecordDataDictionary;

	public List<ChapterData> chapterDataList;
	public Dictionary<string, ChapterData> chapterDataDictionary;

	public List<EquipData> equipDataList;
	public Dictionary<string, EquipData> equipDataDictionary;

	public List<ProjectileData> projectileDataList;
	public Dictionary<string, ProjectileData> projectileDataDictionary;

	public List<FirstPurchaseData> firstPurchaseDataList;
	public Dictionary<string, FirstPurchaseData> firstPurchaseDataDictionary;

/// <summary>
/// Loads all 22 tables in the order listed. Each GenerateData call replaces both fields with new
/// collections, so calling Init again rebuilds everything. For Profile and ItemRecordData, loading
/// also reads or creates save files. If a call throws, the fields of later tables keep their
/// previous values, which are null on first run.
/// </summary>
public void Init() {
		Instance = this;
		AIDataManager.GenerateData(out aIDataList, out aIDataDictionary);
		BuffDataManager.GenerateData(out buffDataList, out buffDataDictionary);
		IapProductManager.GenerateData(out iapProductList, out iapProductDictionary);
		NPCDataManager.GenerateData(out nPCDataList, out nPCDataDictionary);
		ProfileManager.GenerateData(out profileList, out profileDictionary);
		SignInDataManager.GenerateData(out signInDataList, out signInDataDictionary);
		RechargeDataManager.GenerateData(out rechargeDataList, out rechargeDataDictionary);
		GlobalDataManager.GenerateData(out globalDataList, out globalDataDictionary);
		StageDataManager.GenerateData(out stageDataList, out stageDataDictionary);
		ComposeDataManager.GenerateData(out composeDataList, out composeDataDictionary);
		GuideDataManager.GenerateData(out guideDataList, out guideDataDictionary);
		MonsterDataManager.GenerateData(out monsterDataList, out monsterDataDictionary);
		AttackDataManager.GenerateData(out attackDataList, out attackDataDictionary);
		DropPackageDataManager.GenerateData(out dropPackageDataList, out dropPackageDataDictionary);
		WeaponDataManager.GenerateData(out weaponDataList, out weaponDataDictionary);
		DamageBoxDataManager.GenerateData(out damageBoxDataList, out damageBoxDataDictionary);
		ItemDataManager.GenerateData(out itemDataList, out itemDataDictionary);
		ItemRecordDataManager.GenerateData(out itemRecordDataList, out itemRecordDataDictionary);
		ChapterDataManager.GenerateData(out chapterDataList, out chapterDataDictionary);
		EquipDataManager.GenerateData(out equipDataList, out equipDataDictionary);
		ProjectileDataManager.GenerateData(out projectileDataList, out projectileDataDictionary);
		FirstPurchaseDataManager.GenerateData(out firstPurchaseDataList, out firstPurchaseDataDictionary);
	}


}
