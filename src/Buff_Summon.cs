/*
 * Spawns one unit on the target's team at the target's x and y, with z set to 0, plus
 * PositionOffset. The offset's x is flipped by OverturnAxis when the target faces -1. The buff
 * value, as a string, selects the NPC data, and the first three characters of that string select
 * the monster data, which is converted to CharacterData.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class Buff_Summon : Buff
{
    // 召唤小怪物的起始位置偏移
    public Vector3 PositionOffset = Vector3.zero;

    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);

        Vector3 monsterPosition;
        if (character_goal.FacingDirection == -1)
        {
            monsterPosition = new Vector3(character_goal.transform.position.x, character_goal.transform.position.y, 0) + PositionOffset.OverturnAxis(Axis.X);
        }
        else
        {
            monsterPosition = new Vector3(character_goal.transform.position.x, character_goal.transform.position.y, 0) + PositionOffset;
        }

        //还原出NPCData和CharacterData
        NPCData npc = GameData.Instance.nPCDataDictionary[buffData.value.ToString()];
        // Substring(0, 3) throws when the value's string has fewer than three characters.
        CharacterData cd = GameDataUtil.MonsterData2CharacterData(GameData.Instance.monsterDataDictionary[buffData.value.ToString().Substring(0, 3)]);
        cd.npcData = npc;
        CharacterLoader.Instance.GenerateOneUnit(cd, this.character_goal.TeamType, new BornConfig(monsterPosition));

        Debugx.Log(character_goal.name + "召唤了一只小爬虫");
    }
}
