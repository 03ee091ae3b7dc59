/*
 * Spawns an opponent unit after a configured delay, building it from the monster data table entry
 * for the given monster id.
 */
using System.Collections;
using UnityEngine;
using ZendaRa.StrategyGameKit;
using ZendaRa;

public class EnemyFactory : MonoBehaviour
{
    public static EnemyFactory Instance;

    private float BornSpacingTime;

    void Awake()
    {
        Instance = this;
    }

    public void CreateEnemy(BornConfig bornConfig, CharacterData characterData, int level)
    {
        StartCoroutine(Create(bornConfig, characterData, level));
    }

    private IEnumerator Create(BornConfig bornConfig, CharacterData characterData, int level)
    {
        // The delay in seconds comes from global data entry "113".
        yield return Yielders.GetWaitForSeconds(GameData.Instance.globalDataDictionary["113"].value);
        if (GameData.Instance.monsterDataDictionary.ContainsKey(characterData.monsterData.Id))
        {
            // Only the monster id is read from characterData. The unit is rebuilt from the
            // dictionary entry, and nothing spawns if the id is absent.
            CharacterLoader.Instance.GenerateOneUnit(GameDataUtil.MonsterData2CharacterData(GameData.Instance.monsterDataDictionary[characterData.monsterData.Id]), TeamType.Opponent, bornConfig);
        }        
    }
}
