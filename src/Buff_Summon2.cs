/*
 * Spawns the four units listed in Childs one second apart on the target's team, with no born
 * configuration. Each entry selects the NPC data, and its first three characters select the
 * monster data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class Buff_Summon2 : Buff
{
    
    // 召唤小怪物的起始位置偏移
    public Vector3 PositionOffset = Vector3.zero;

    Vector3 bornPosition;

    NPCData npc;
    CharacterData cd;
    string[] Childs = new string[] { "10302", "10502", "10302", "10502" };
    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);

        StartCoroutine(CallDelay());
    }

    IEnumerator CallDelay()
    {
        for (int i = 0; i < Childs.Length; i++)
        {
            npc = GameData.Instance.nPCDataDictionary[Childs[i]];
            cd = GameDataUtil.MonsterData2CharacterData(GameData.Instance.monsterDataDictionary[Childs[i].Substring(0, 3)]);
            cd.npcData = npc;
            CharacterLoader.Instance.GenerateOneUnit(cd, this.character_goal.TeamType, null);

            // The wait comes after each spawn, so the first unit appears at once and the last
            // about three seconds later.
            yield return Yielders.GetWaitForSeconds(1);
        }
    }
}
