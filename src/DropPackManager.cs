/*
 * A scene singleton that decides what a dying character drops, spawns the pickups, and keeps the
 * session's gold and diamond totals. Awake finds the UI icons the pickups fly to by polling in a
 * coroutine, and which icons it looks for depends on whether the active scene is the fight scene.
 * Drop scatters pooled pickup objects around the character, and those objects add to TotalGold and
 * TotalDiamond when they arrive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using ZendaRa.StrategyGameKit;
using ZendaRa;

using UnityEngine.SceneManagement;

public class DropPackManager : MonoBehaviour
{
    public static DropPackManager Instance;

    const float radius = 0.6f;
    const float flyTime_min = 1f;
    const float flyTime_max = 1.5f;

    private Character character;
    private float chanceRemain;
    private float ran1;
    private float ran2;
    /// <summary>
    /// TotalGold and TotalDiamond are raised by GoldItem when a flagged pickup reaches its UI icon.
    /// </summary>
    public int TotalGold = 0;
    public int TotalDiamond = 0;
    private GameObject dropItemObject;
    private GoldItem goldItem;
    private BloodPackItem bloodPackItem;

    public Vector3 UI_diamond_position;
    public Vector3 UI_gold_position;
    public Transform UI_diamond;
    public Transform UI_gold;
    private List<DropItem> dropItemList;

    void Awake()
    {
        Instance = this;
        TotalGold = 0;
        TotalDiamond = 0;
        UI_diamond_position = Vector3.zero;
        UI_gold_position = Vector3.zero;
        // Only the gold icon is searched for in the fight scene; other scenes also look for the
        // diamond icon.
        if (SceneManager.GetActiveScene().name.Equals("FightScene"))
        {
            StartCoroutine(Init());
        }
        else
        {
            StartCoroutine(InitForTest());
        }
    }

    IEnumerator InitForTest()
    {
        while (UI_gold == null || UI_diamond == null)
        {
            if (UI_diamond == null)
            {
                UI_diamond = GameObject.FindWithTag("UIRoot").transform.FindDeepChild("box_diamond");
                // Yields after each search, so an icon that is not yet built is retried next frame
                // without blocking the current one.
                yield return null;
            }
            if (UI_diamond != null)
            {
                UI_diamond_position = UI_diamond.position;
                // The cached screen-space position keeps only x and y, with z set to zero.
                UI_diamond_position = Camera.main.WorldToScreenPoint(UI_diamond_position);
                UI_diamond_position = new Vector3(UI_diamond_position.x, UI_diamond_position.y, 0);
            }

            if (UI_gold == null)
            {
                UI_gold = GameObject.FindWithTag("UIRoot").transform.FindDeepChild("icon_energy");
                yield return null;
            }
            if (UI_gold != null)
            {
                UI_gold_position = UI_gold.position;
                UI_gold_position = Camera.main.WorldToScreenPoint(UI_gold_position);
                UI_gold_position = new Vector3(UI_gold_position.x, UI_gold_position.y, 0);
            }
        }
    }

    IEnumerator Init()
    {
        while (UI_gold == null)
        {
            if (UI_gold == null)
            {
                // Uses a fixed child path under the UIRoot-tagged object, unlike the deep search
                // used in other scenes.
                UI_gold = GameObject.FindWithTag("UIRoot").transform.Find("FightView/endless/box_gold/icon_energy");
                yield return null;
            }
            if (UI_gold != null)
            {
                UI_gold_position = UI_gold.position;
                UI_gold_position = Camera.main.WorldToScreenPoint(UI_gold_position);
                UI_gold_position = new Vector3(UI_gold_position.x, UI_gold_position.y, 0);
            }
        }
    }

    /// <summary>
    /// 战局重置
    /// </summary>
    public void Clear()
    {
        TotalGold = 0;
        TotalDiamond = 0;
    }

    public int GetTotalGold()
    {
        return TotalGold;
    }

    public int GetTotalDiamond()
    {
        return TotalDiamond;
    }

    public DropItem GetDropPack(Character character)
    {
        // The drop chance is compared to a uniform roll in [0, 1]. A dropChance of 0.25 gives a
        // pack about a quarter of the time, and a dropChance of 0 never does.
        if (character.CharacterData.npcData.dropChance > UnityEngine.Random.Range(0f, 1f))
        {
            //根据掉落包ID进行掉落
            return GameDataUtil.RandomADropPack(character.CharacterData.npcData.dropPackageId);
        }
        return null;
    }

    public void Drop(Character character , DropItem dropItem , Vector3 characterPosition)
    {
        int count = dropItem.currency;
        // One pickup is made per eight currency, clamped to 1..99: 40 gives 5, 3 gives 1, and 1000
        // gives 99.
        count = Mathf.Clamp(count / 8, 1, 99);
        for (int i = 0; i < count; i++)
        {
            // A random angle and a radius under 0.6 place each pickup on an ellipse around the
            // character, with the vertical offset halved.
            ran1 = UnityEngine.Random.Range(0f, 2f * Mathf.PI);
            ran2 = UnityEngine.Random.Range(0f, radius);

            if (dropItem.cashType == GameCashType.DIAMOND)
            {
                dropItemObject = ResourceManager.Instance.GetObjectFromPool("Particle/Prefab/Item", true, 1, typeof(GoldItem), false);
                AudioManager.Instance.PlayTone("diaoluozuanshi");
                goldItem = dropItemObject.GetComponent<GoldItem>();
                // The wait before flying to the UI is 1 + 0.5 × (r − 0.6), which runs from 0.7
                // seconds at the centre to 1.0 at the rim. Only the first pickup, where i == 0,
                // carries the flag that credits the currency, so the amount is counted once.
                goldItem.Init(new Vector3(characterPosition.x, characterPosition.y + 1, UI_diamond.position.z),
                    characterPosition + new Vector3(ran2 * Mathf.Cos(ran1), ran2 * Mathf.Sin(ran1) / 2, UI_diamond.position.z),
                    flyTime_min + 0.5f * (ran2 - radius),
                    dropItem.cashType, character.CharacterData.selfType, dropItem, (i == 0) ? true : false);
            }
            else if (dropItem.cashType == GameCashType.GOLD)
            {
                dropItemObject = ResourceManager.Instance.GetObjectFromPool("Particle/Prefab/Gold", true, 1, typeof(GoldItem), false);
                AudioManager.Instance.PlayTone("diaojinbi");
                goldItem = dropItemObject.GetComponent<GoldItem>();
                goldItem.Init(new Vector3(characterPosition.x, characterPosition.y + 1, UI_gold.position.z),
                    characterPosition + new Vector3(ran2 * Mathf.Cos(ran1), ran2 * Mathf.Sin(ran1) / 2, UI_gold.position.z),
                    flyTime_min + 0.5f * (ran2 - radius),
                    dropItem.cashType, character.CharacterData.selfType, dropItem, (i == 0) ? true : false);
            }
            else
            {
                // Any other cash type spawns a BloodPackItem with the same arguments.
                dropItemObject = ResourceManager.Instance.GetObjectFromPool("need/Prefab/Gold", true, 1, typeof(BloodPackItem), false);
                bloodPackItem = dropItemObject.GetComponent<BloodPackItem>();
                bloodPackItem.Init(new Vector3(characterPosition.x, characterPosition.y + 1, UI_gold.position.z),
                    characterPosition + new Vector3(ran2 * Mathf.Cos(ran1), ran2 * Mathf.Sin(ran1) / 2, UI_gold.position.z),
                    flyTime_min + 0.5f * (ran2 - radius),
                    dropItem.cashType, character.CharacterData.selfType, dropItem, (i == 0) ? true : false);
            }
        }
    }
}
