/*
 * A pooled pickup that stands for one item id in one of the stage's four property slots. Init
 * starts a Check every 0.3 seconds that sets canPick when the main player is within
 * perceptionDistance on the X axis. If picking is allowed and the stored quantity is below
 * OverlyLine, Pick clears the stage slot, returns the object to the pool, raises the count, posts
 * PICK_TREASURE and refreshes the TreasureManager icon. In the other cases it shows a toast.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using Spine.Unity;

public class Treasure : PoolObject {
    string itemId;
    /// <summary>
    /// The stage slot, 1 to 4, that this treasure came from; Pick writes "-1" to that slot, so
    /// InstallTreasure skips it afterwards.
    /// </summary>
    int propertyIndex;
    public bool canPick;
    const float perceptionDistance = 1f;

    public void Init(string itemId, int propertyIndex) {
        this.itemId = itemId;
        this.propertyIndex = propertyIndex;
        canPick = false;
        InvokeRepeating("Check", 0, 0.3f);
        canPick = false;
    }
    public void DestroySelf() {
        if (!isPooled) {
            ResourceManager.Instance.ReturnObjectToPool(gameObject, true);
        }
    }

    public bool Pick() {
        if (canPick) {
            if (!isPooled) {
                if (GameData.Instance.itemRecordDataDictionary.ContainsKey(itemId)) {
                    if (GameData.Instance.itemRecordDataDictionary[itemId].Quantity <
                        GameData.Instance.itemDataDictionary[itemId].OverlyLine) {
                        switch (propertyIndex) {
                            case 1:
                                GameData.Instance.stageDataDictionary[GunBloodGameData.Instance.currentStageId].PropertyId1 = "-1";
                                break;
                            case 2:
                                GameData.Instance.stageDataDictionary[GunBloodGameData.Instance.currentStageId].PropertyId2 = "-1";
                                break;
                            case 3:
                                GameData.Instance.stageDataDictionary[GunBloodGameData.Instance.currentStageId].PropertyId3 = "-1";
                                break;
                            case 4:
                                GameData.Instance.stageDataDictionary[GunBloodGameData.Instance.currentStageId].PropertyId4 = "-1";
                                break;
                            default:
                                break;
                        }
                        ResourceManager.Instance.ReturnObjectToPool(gameObject, true);
                        GameData.Instance.itemRecordDataDictionary[itemId].Quantity++;
                        Singleton<EventCenter>.Instance.PostNotification("PICK_TREASURE", itemId, System.EventArgs.Empty);
                        Check();
                        FightSceneManager.Instance.TreasureManager.CheckPick();
                        return true;
                    } else {
                        Singleton<ContextManager>.Instance.Push(new ToastContext(LTLocalization.GetText("0"),
        ToastStyle.JUMP));
                    }
                }
                else {
                    Singleton<ContextManager>.Instance.Push(new ToastContext(LTLocalization.GetText("0"),
        ToastStyle.JUMP));
                }
            } else {
                Singleton<ContextManager>.Instance.Push(new ToastContext(LTLocalization.GetText("0"),
ToastStyle.JUMP));
            }
        }
        return false;
    }
    void Check() {
        canPick = false;
        // Only horizontal distance counts. For example, a player at x 4.5 and a treasure at x 5.2
        // are 0.7 apart, which is under 1, so the treasure can be picked.
        if (!isPooled && Mathf.Abs(GunBloodGameData.Instance.MainPlayer.transform.position.x - transform.position.x) < perceptionDistance) {
            canPick = true;
        }
    }
}
