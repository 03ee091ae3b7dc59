/*
 * Turns the target's colliders off for the life of the buff and registers a handler for the string
 * event "a" on StrEventManager. OnRemove undoes both.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class Buff_Invincible : Buff
{

    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
        character_goal.ColliderController.ColliderEnabled = false;

        Singleton<StrEventManager>.Instance.AddListener("a", OnEvent);

    }

    public override void OnRemove()
    {
        // Sets ColliderEnabled to true whatever its state was before Init.
        character_goal.ColliderController.ColliderEnabled = true;
        Singleton<StrEventManager>.Instance.RemoveListener("a", OnEvent);
    }

    private void OnEvent(object sender,string str1, string str2)
    {

    }
}
