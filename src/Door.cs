/*
 * Doors placed by DoorManager check the player every 0.3 seconds and set canOpenReal or
 * canOpenFake while the player stands within one unit horizontally. Open resets the fight scene to
 * the door's target stage, but only in the real case.
 */
using UnityEngine;
using ZendaRa;

public class Door : PoolObject
{
    public bool canOpenReal;
    public bool canOpenFake;
    private string stageId;
    private StageData stageData;
    private string need;
    private const float perceptionDistance = 1f;

    public void Init(string stageId, string need)
    {
        this.stageId = stageId;
        this.need = need;
        stageData = GameData.Instance.stageDataDictionary[stageId];
        // Pooled doors are reused and InvokeRepeating stacks, so the earlier Check schedule is
        // cancelled before a new one starts.
        CancelInvoke("Check");
        InvokeRepeating("Check", 0, 0.3f);
        canOpenReal = false;
        canOpenFake = false;
    }

    public void DestroySelf()
    {
        ResourceManager.Instance.ReturnObjectToPool(this.gameObject);
    }

    public virtual bool Open()
    {
        if (canOpenReal)
        {
            FightSceneManager.Instance.Reset(stageId);
            return true;
        }

        return false;
    }

    private void Check()
    {
        // Both flags are cleared on each pass, so they stay true only while the player remains in
        // range.
        canOpenReal = false;
        canOpenFake = false;
        if (GunBloodGameData.Instance.MainPlayer.CurrentMovement == GunBloodGameData.Instance.MainPlayer.StruggleMovement ||
            GunBloodGameData.Instance.MainPlayer.CurrentMovement == GunBloodGameData.Instance.MainPlayer.DeathMovement)
        {
            return;
        }
        if (Mathf.Abs(GunBloodGameData.Instance.MainPlayer.transform.position.x - transform.position.x) < perceptionDistance)
        {
            // A need that names an item record opens for real only when its quantity is above
            // zero. Otherwise only a need of "-1" opens for real, and any other value gives the
            // fake state.
            if (GameData.Instance.itemRecordDataDictionary.ContainsKey(need))
            {
                if (GameData.Instance.itemRecordDataDictionary[need].Quantity > 0)
                {
                    canOpenReal = true;
                }
                else
                {
                    canOpenFake = true;
                }
            }
            else
            {
                if (need.Equals("-1"))
                {
                    canOpenReal = true;
                }
                else
                {
                    canOpenFake = true;
                }
            }
        }
    }
}
