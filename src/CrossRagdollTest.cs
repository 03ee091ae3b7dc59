/*
 * After an eleven-frame wait, switches every unit in the opponent list to its death movement and
 * adds a white "TextScene" label under UIRoot. After that, each Q press spawns monster "100" as an
 * opponent with a long infinite-defence buff. The new unit is placed at a random x of 7 to 12,
 * parented and hinged to the "Cross" object, stripped of its AI and made a ragdoll a few frames
 * later. hasInit keeps Update idle until the coroutine has finished, and the character field hands
 * the newest unit to BeRagdoll.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;
using UnityEngine.UI;
using DG.Tweening;
public class CrossRagdollTest : MonoBehaviour {
    bool hasInit = false;
    Character character;
    void Start() {
        StartCoroutine(KillAllOppo());
    }
    IEnumerator KillAllOppo() {
        // yield return null resumes on the next frame, so the opponent list is read only after
        // eleven frames have passed since Start.
        for (int j = 0; j < 11; j++) {
            yield return null;
        }
        for (int i = 0; i < CharacterLoader.Instance.OpponentTeamList.Count; i++) {
            // Opponents are not removed here; each is only given its death movement as the next
            // one to run.
            CharacterLoader.Instance.OpponentTeamList[i].NextMovement = CharacterLoader.Instance.OpponentTeamList[i].DeathMovement;
        }
        GameObject go = new GameObject("Text");
        Text text = go.AddComponent<Text>();
        text.text = "TextScene";
        text.alignment = TextAnchor.MiddleRight;
        text.color = Color.white;
        go.transform.SetParent(GameObject.Find("UIRoot").transform);
        text.transform.localScale = Vector3.one;
        hasInit = true;
    }
    void Update() {
        if (!hasInit) {
            return;
        }
        if (Input.GetKeyDown(KeyCode.Q)) {
            CharacterData cd = new CharacterData();
            cd.monsterData = GameData.Instance.monsterDataDictionary["100"];
            cd.npcData = GameData.Instance.nPCDataDictionary["10001"];
            cd.Id = cd.monsterData.Id;
            cd.resourceFileName = cd.monsterData.resourceFileName;
            // The unit is built from a CharacterData filled by hand: the monster row "100" plus
            // NPC row "10001", keeping the monster's Id and resource file name.
            character = CharacterLoader.Instance.GenerateOneUnit(cd, TeamType.Opponent, new BornConfig(Vector3.zero));
            BuffData buffData = new BuffData();
            // A duration of 9999 keeps the infinite-defence buff on for the whole test.
            buffData.buffType = BuffType.Buff_InfiniteDefence;
            buffData.duration = 9999;
            buffData.effectResourcePath = string.Empty;
            buffData.value = 0;
            BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(buffData),character,character);
            character.transform.position = new Vector3(UnityEngine.Random.Range(7f,12f), -1.5f);
            // The delay is five times the current frame time, for example 5 × 0.016 = 0.08 s.
            // BeRagdoll acts on whatever unit the character field holds when it fires, so a second
            // Q press before then switches the newer unit instead.
            Invoke("BeRagdoll",Time.deltaTime * 5);
            character.transform.SetParent(GameObject.Find("Cross").transform);
            // Links the hinge on the bone at Skeleton/yao/shenti2/shenti1 to the Rigidbody2D of
            // Cross's first child. If that path or object is missing, this line throws.
            character.transform.Find("Skeleton/yao/shenti2/shenti1").GetComponent<HingeJoint2D>().connectedBody = GameObject.Find("Cross").transform.GetChild(0).GetComponent<Rigidbody2D>();
            // Removing BaseAI leaves the hanging unit without its own behaviour. Unity destroys it
            // at the end of the frame.
            Destroy(character.GetComponent<BaseAI>());
        }
    }
    void BeRagdoll() {
        character.ColliderController.RagdollSwitch(true);
    }
}
