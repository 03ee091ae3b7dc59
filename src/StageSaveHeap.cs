/*
 * Saves a stage's characters under the stage id so they can be spawned again where they stood.
 * Each opponent and each positioned character becomes a CharacterUnit whose BornConfig holds its
 * current position.
 */
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;
public class StageSaveHeap : MonoBehaviour{
	public Dictionary<string, List<CharacterUnit>> heapDictionary;
	public List<CharacterUnit> characterUnitList;
	
	void Start () {
		// SaveInHeap depends on Start having run, because the dictionary is created here.
		heapDictionary = new Dictionary<string, List<CharacterUnit>>();
	}
	
	public void SaveInHeap(string stageId ) {
		characterUnitList= new List<CharacterUnit>(CharacterLoader.Instance.OpponentTeamList.Count + CharacterLoader.Instance.characterPositionList.Count);
		
		for(int i = 0; i < CharacterLoader.Instance.OpponentTeamList.Count; i ++) {
			CharacterUnit characterUnit = new CharacterUnit();
			characterUnit.Id = CharacterLoader.Instance.OpponentTeamList[i].CharacterData.npcData.Id;
			characterUnit.useBornConfig = true;
			characterUnit.bornConfig = new BornConfig(CharacterLoader.Instance.OpponentTeamList[i].transform.position);
			characterUnitList.Add(characterUnit);
		}

		for(int i = 0; i < CharacterLoader.Instance.characterPositionList.Count; i ++) {
			CharacterUnit characterUnit = new CharacterUnit();
			characterUnit.Id = CharacterLoader.Instance.characterPositionList[i].characterData.npcData.Id;
			characterUnit.useBornConfig = true;
			characterUnit.bornConfig = new BornConfig(CharacterLoader.Instance.characterPositionList[i].positionNow);
			characterUnitList.Add(characterUnit);
		}
		// Saving the same stageId again replaces the earlier list rather than merging; opponents
		// come first in the list, then positioned characters.
		if(!heapDictionary.ContainsKey(stageId)) {
			heapDictionary.Add(stageId, characterUnitList);
		} else {
			heapDictionary[stageId] = characterUnitList;
		}
	}
}
