/*
 * After a delay of buffData.value seconds, raises the target's forward speed by that same value
 * and adds a Buff_FirstAttackAward to the target. OnRemove subtracts the speed again only if the
 * delay has finished, which buffEffect records.
 */
using ZendaRa.StrategyGameKit;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Buff_Rush : Buff
{
    private bool buffEffect;

    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
        buffEffect = false;
        // Stopping coroutines first means a repeated Init does not run two delays at once.
        StopAllCoroutines();
        StartCoroutine(WaitForSecond());
    }

    public override void OnRemove()
    {
        if (buffEffect)
        {
            character_goal.CharacterData.speedforward -= buffData.value;
        }
    }

    private IEnumerator WaitForSecond()
    {
        yield return Yielders.GetWaitForSeconds(buffData.value);
        character_goal.CharacterData.speedforward += buffData.value;
        Buff buff = character_goal.gameObject.AddComponent<Buff_FirstAttackAward>();
        // The added buff is built from the buff data stored under the key "key".
        buff.Init(new BuffInfo(GameData.Instance.buffDataDictionary["key"]), character_goal, character_goal);
        buffEffect = true;
    }
}
