/*
 * Applies a configured list of buffs to the owning character, each after its own delay, and
 * applies them again each time that character raises BornEvent. Start launches a coroutine that
 * looks for the Character on this object, then its parents, then its children, retrying every
 * frame until one is found. Once found, it subscribes to BornEvent and calls AddBuff. AddBuff
 * turns each BuffConfig into a BuffData and schedules AddSingleBuff with the character as both
 * causer and sufferer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Inspector-editable description of one buff. AddBuff copies every field into a fresh BuffData.
/// </summary>
[Serializable]
public class BuffConfig
{
    public BuffType BuffType;
    [Header("开场多久触发(复活后会自动重新触发)")]
    public float Delay = 0;

    [Header("作用量")]
    public float Value;

    [Header("持续时间")]
    public float Duration = float.MaxValue;

    [Header("单次作用间隔")]
    public float Interval = float.MaxValue;

    [Header("特效名")]
    public string EffectResourcePath = string.Empty;
}

public class BuffTrigger : MonoBehaviour
{
    public List<BuffConfig> BuffList;

    private Character character;

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    void Start()
    {
        // With an empty or null list nothing is searched or subscribed, so such a trigger never
        // reacts to BornEvent.
        if (BuffList != null && BuffList.Count > 0)
        {
            StartCoroutine("GetCharacter");
        }
    }

    IEnumerator GetCharacter()
    {
        character = GetComponent<Character>();
        if (character == null)
        {
            character = GetComponentInParent<Character>();
        }
        if (character == null)
        {
            character = GetComponentInChildren<Character>();
        }
        if (character == null)
        {
            // Waits one frame and starts a fresh copy of this coroutine, after which the current
            // copy ends.
            yield return null;
            StartCoroutine("GetCharacter");
        }
        else
        {
            character.BornEvent += OnCharacterBorn;
            AddBuff();
            StopCoroutine("GetCharacter");
        }
    }

    void AddBuff()
    {
        for (int i = 0; i < BuffList.Count; i++)
        {
            // A new BuffData is built for each entry on every call, so each scheduled coroutine
            // holds its own copy.
            var buffData = BuffSystem.GetInstance().CreateDefaultBuffData(ZendaRa.StrategyGameKit.BuffType.Buff_AntiDizzy);
            buffData.buffType = BuffList[i].BuffType;
            buffData.duration = BuffList[i].Duration;
            buffData.effectResourcePath = BuffList[i].EffectResourcePath;
            buffData.interval = BuffList[i].Interval;
            buffData.value = BuffList[i].Value;
            StartCoroutine(AddBuffDelay(buffData, BuffList[i].Delay));
        }
    }

    IEnumerator AddBuffDelay(BuffData buffData, float delay)
    {
        // Delay counts from the AddBuff call, so after a rebirth each buff returns after its own
        // Delay again.
        yield return Yielders.GetWaitForSeconds(delay);
        BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(buffData), character, character);
    }

    private void OnCharacterBorn(object sender)
    {
        // Only a birth of this trigger's own character reapplies the list.
        if ((Character)sender == character)
        {
            AddBuff();
        }
    }
}
