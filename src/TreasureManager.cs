/*
 * Places the current stage's treasures and shows a head icon over the main player when one is in
 * reach. Init spawns a Treasure for each of the four stage slots not set to "-1". It then polls
 * AddSprite until the player exists, and CheckPick every half second. Reset returns the old
 * treasures to the pool, reads the stage data again and spawns them anew. ShowIconTreasure is the
 * treasure that TreasureIconTrigger picks on click.
 */
using System.Collections.Generic;
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;
public class TreasureManager : MonoBehaviour{
	StageData stageData;
	List<Treasure> treasureList;
	bool showTreasureIcon;
    TreasureIconTrigger treasureIconTrigger;
    GameObject treasureIcon;
    public Treasure ShowIconTreasure;
    public void Init() {
		treasureList = new List<Treasure>(4);
		stageData = GameData.Instance.stageDataDictionary[GunBloodGameData.Instance.currentStageId];
		
		InstallTreasure();
        // The repeat interval is the frame time at Init; AddSprite runs until MainPlayer exists,
        // attaches the icon once and then cancels itself.
        InvokeRepeating("AddSprite",0,Time.deltaTime);
		InvokeRepeating("CheckPick",0,0.5f);
	}
	public void Reset() {
		stageData = GameData.Instance.stageDataDictionary[GunBloodGameData.Instance.currentStageId];
		for(int i = 0; i < treasureList.Count; i ++) {
			treasureList[i].DestroySelf();
		}
		treasureList.Clear();
		InstallTreasure();
		CheckPick();
	}

    void AddSprite() {
        if (GunBloodGameData.Instance.MainPlayer == null) {
            return;
        }
        // The prefab at index 1 of CharacterHeadIconPrefab serves as the icon and is parented to
        // the player's HeadIconPoint.
        treasureIcon =GameObject.Instantiate<GameObject>(GunBloodGameData.Instance.CharacterHeadIconPrefab[1],GunBloodGameData.Instance.MainPlayer.PointController.GetPoint("HeadIconPoint", true)); 
        treasureIcon.transform.localScale = Vector3.one;
        treasureIcon.transform.localPosition = Vector3.zero;
        CancelInvoke("AddSprite");
    }

	public void CheckPick() {
		showTreasureIcon = false;
        ShowIconTreasure = null;
		// If several treasures are in reach, the last one in the list is selected.
		for(int i = 0; i < treasureList.Count; i ++) {
			if(treasureList[i].canPick) {
				showTreasureIcon = true;
                ShowIconTreasure = treasureList[i];
			}
        }
        if (treasureIcon == null) {
            return;
        }
        if (showTreasureIcon) {
            treasureIcon.transform.localPosition = Vector3.zero;
        }
        else {
            // The icon is hidden by moving it far away rather than deactivating it, and shown
            // again at the head point's origin.
            treasureIcon.transform.localPosition = Vector3.one * 10000;
        }
	}

	void InstallTreasure() {
        if (!stageData.PropertyId1.Equals("-1")) {
            Treasure go = ResourceManager.Instance.GetObjectFromPool("particle/Prefab/chuanqishanguang", true, 4, typeof(Treasure), false).
                GetComponent<Treasure>();
            go.Init(stageData.PropertyId1, 1);
            // Each slot pairs PropertyIdN with positionN; the slot number passed to Init lets the
            // Treasure clear the right id when it is picked.
            go.transform.position = (Vector3)stageData.position1;
            treasureList.Add(go);
        }
        if (!stageData.PropertyId2.Equals("-1")) {
            Treasure go = ResourceManager.Instance.GetObjectFromPool("particle/Prefab/chuanqishanguang", true, 4, typeof(Treasure), false).
                GetComponent<Treasure>();
            go.Init(stageData.PropertyId2, 2);
            go.transform.position = (Vector3)stageData.position2;
            treasureList.Add(go);
        }
        if (!stageData.PropertyId3.Equals("-1")) {
            Treasure go = ResourceManager.Instance.GetObjectFromPool("particle/Prefab/chuanqishanguang", true, 4, typeof(Treasure), false).
                GetComponent<Treasure>();
            go.Init(stageData.PropertyId3, 3);
            go.transform.position = (Vector3)stageData.position3;
            treasureList.Add(go);
        }
        if (!stageData.PropertyId4.Equals("-1")) {
            Treasure go = ResourceManager.Instance.GetObjectFromPool("particle/Prefab/chuanqishanguang", true, 4, typeof(Treasure), false).
                GetComponent<Treasure>();
			go.Init(stageData.PropertyId4, 4);
			go.transform.position = (Vector3)stageData.position4; 
			treasureList.Add(go);
		}
	}
}
