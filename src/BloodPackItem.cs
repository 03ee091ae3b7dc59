/*
 * Pooled pickup that flies to the main player and, when flagged, heals a fixed fraction of max
 * health on arrival, then deactivates and goes back to the pool.
 */
using ZendaRa;

using ZendaRa.StrategyGameKit;

using UnityEngine;

public class BloodPackItem : PoolObject
{
    private bool giveBlood = false;

    private Transform playerTransform;
    private Character player;
    private float bloodAddRate;
    public override void InitOnce()
    {
        base.InitOnce();
        player = GunBloodGameData.Instance.MainPlayer;
        playerTransform = player.transform;
        bloodAddRate = GameData.Instance.globalDataDictionary["122"].value;

    }

    public void Init(Vector3 startPosition, Vector3 endPosition, float flyWaitTime, GameCashType cashType, CharacterType characterType, DropItem dropItem, bool giveMoney)
    {
        giveBlood = giveMoney;
        gameObject.SetActive(true);
        transform.position = startPosition;
        // The completion callback runs once the item reaches the player's transform, so healing
        // happens before the object returns to the pool.
        ExtensionUtil.GetInstance().AdsorbMove(transform, playerTransform, 0.02f, 0.2f, () =>
        {
            AddBlood();
            gameObject.SetActive(false);
            ZendaRa.ResourceManager.Instance.ReturnObjectToPool(gameObject, true);
        });
    }

    private void AddBlood()
    {
        if (giveBlood)
        {
            if (player.Blood == player.MaxBlood)
            {
                return;
            }
            // The heal is bloodAddRate × MaxBlood, capped at max: with MaxBlood 200, rate 0.1 and
            // Blood 190, 190 + 20 exceeds 200, so health is set to 200.
            if (player.Blood + bloodAddRate * player.MaxBlood > player.MaxBlood)
            {
                player.SetBlood(player.MaxBlood);
            }
            else
            {
                player.SetBlood(player.Blood + bloodAddRate * player.MaxBlood);
            }
        }
    }
}
