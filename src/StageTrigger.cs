/*
 * A pooled marker that sends the fight scene to another stage when the player clicks while
 * overlapping it. CreateTrigger takes an instance from the pool and places it; DestroyAllTrigger
 * returns every active instance in the scene to the pool.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using ZendaRa;
using DG.Tweening;

public class StageTrigger : PoolObject {
    static string path = "Prefab/BackGround/StageTrigger";
    string stageToJump;
    public static void DestroyAllTrigger() {

        StageTrigger[] go = FindObjectsOfType<StageTrigger>();
        for (int i = 0; i < go.Length; i++) {
            ResourceManager.Instance.ReturnObjectToPool(go[i].gameObject, false);
        }
    }
    public static void CreateTrigger(Vector3 position,string stageToJump){
       StageTrigger go = ResourceManager.Instance.GetObjectFromPool(path, true, 1, typeof(StageTrigger),false).GetComponent<StageTrigger>();
        go.Init(position,stageToJump);
    }
    public void Init(Vector3 position,string stageToJump) {
        transform.position = position;
        this.stageToJump = stageToJump;
    }
    void OnTriggerStay2D(Collider2D collider2D) {
        Character character = collider2D.GetCharacter();
        if (character != null)
        if (character is Player)
        {
                // The click is checked inside OnTriggerStay2D, so it only counts on a physics step
                // where a Player collider is still overlapping.
                if (Input.GetMouseButtonDown (0)) {
                    FightSceneManager.Instance.Reset (stageToJump);
                }
        }
    }
}
