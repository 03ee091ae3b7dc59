/*
 * A pooled currency pickup that flies from a dead character to the matching UI icon and credits
 * the currency when it arrives. Init places the pickup and picks a path from the character type:
 * ground drops hop to a scatter point and wait, while sky drops start almost at once. Both paths
 * lerp toward the icon each frame, call GiveMoney, then deactivate the object and return it to the
 * pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class GoldItem : PoolObject
{
    private Vector3 lerpPosition;
    private float flyWaitTime;
    private GameCashType cashType;
    private DropItem dropItem;
    private bool giveMoney;

    public override void InitOnce()
    {
        base.InitOnce();
    }

    public void Init(Vector3 startPosition, Vector3 endPosition, float flyWaitTime, GameCashType cashType, CharacterType characterType, DropItem dropItem, bool giveMoney)
    {
        this.flyWaitTime = flyWaitTime;
        this.cashType = cashType;
        this.dropItem = dropItem;
        this.giveMoney = giveMoney;
        gameObject.SetActive(true);
        transform.position = startPosition;
        if (characterType != CharacterType.Sky)
        {
            // A single hop of height 0.3 lasting 0.6 seconds. The later flight wait of 0.7 to 1.0
            // seconds from DropPackManager lets the hop finish first.
            transform.DOJump(endPosition, 0.3f, 1, 0.6f, false);
            StartCoroutine(Fly_Ground());
        }
        else
        {
            StartCoroutine(Fly_Sky());
        }

    }

    private IEnumerator Fly_Sky()
    {
        lerpPosition = transform.position;
        yield return Yielders.GetWaitForSeconds(0.05f);
        if (cashType == GameCashType.DIAMOND)
        {
            // Sky drops stop within 2 units of the icon, so they vanish earlier than ground drops,
            // which close to 0.2.
            while ((lerpPosition - DropPackManager.Instance.UI_diamond.position).magnitude > 2)
            {
                lerpPosition = Vector3.Lerp(lerpPosition, DropPackManager.Instance.UI_diamond.position, 0.15f);
                transform.position = lerpPosition;
                yield return null;
            }
            GiveMoney();
            // The object is deactivated before it returns to the pool; Init reactivates it when it
            // is reused.
            gameObject.SetActive(false);
            ResourceManager.Instance.ReturnObjectToPool(gameObject);
        }
        else
        {
            while ((lerpPosition - DropPackManager.Instance.UI_gold.position).magnitude > 2)
            {
                lerpPosition = Vector3.Lerp(lerpPosition, DropPackManager.Instance.UI_gold.position, 0.1f);
                transform.position = lerpPosition;
                yield return null;
            }
            GiveMoney();
            gameObject.SetActive(false);
            ResourceManager.Instance.ReturnObjectToPool(gameObject);
        }
    }

    private IEnumerator Fly_Ground()
    {
        lerpPosition = transform.position;
        yield return Yielders.GetWaitForSeconds(flyWaitTime);
        if (cashType == GameCashType.DIAMOND)
        {
            while ((lerpPosition - DropPackManager.Instance.UI_diamond.position).magnitude > 0.2f)
            {
                // Each frame covers 10% of the remaining distance, so a 10-unit gap falls below
                // 0.2 after 38 frames, since 0.9^38 ≈ 0.018.
                lerpPosition = Vector3.Lerp(lerpPosition, DropPackManager.Instance.UI_diamond.position, 0.1f);
                transform.position = lerpPosition;
                yield return null;
            }
            GiveMoney();
            gameObject.SetActive(false);
            ResourceManager.Instance.ReturnObjectToPool(gameObject);
        }
        else
        {
            while ((lerpPosition - DropPackManager.Instance.UI_gold.position).magnitude > 0.2f)
            {
                lerpPosition = Vector3.Lerp(lerpPosition, DropPackManager.Instance.UI_gold.position, 0.1f);
                transform.position = lerpPosition;
                yield return null;
            }
            GiveMoney();
            gameObject.SetActive(false);
            ResourceManager.Instance.ReturnObjectToPool(gameObject);
        }
    }

    private IEnumerator Hide()
    {
        yield return Yielders.GetWaitForSeconds(2.2f);
        ResourceManager.Instance.ReturnObjectToPool(gameObject);
    }

    private void GiveMoney()
    {
        // Only the first pickup of a drop has giveMoney set, so the whole amount is credited once
        // per drop.
        if (giveMoney)
        {
            if (dropItem.cashType == GameCashType.DIAMOND)
            {
                DropPackManager.Instance.TotalDiamond += dropItem.currency;
                Singleton<EventCenter>.Instance.PostNotification("CHANGE_DIAMOND", this, System.EventArgs.Empty);
            }
            if (dropItem.cashType == GameCashType.GOLD)
            {
                // Gold is added to profile "0" as well as to the session total, while diamonds
                // change only TotalDiamond. Each kind posts a change event for listeners.
                GameData.Instance.profileDictionary["0"].Gold += dropItem.currency;
                DropPackManager.Instance.TotalGold += dropItem.currency;
                Singleton<EventCenter>.Instance.PostNotification("CHANGE_GOLD", this, System.EventArgs.Empty);
            }
        }
    }

}
