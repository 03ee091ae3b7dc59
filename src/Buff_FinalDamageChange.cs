/*
 * Scales damage by a coefficient and shows an effect under the target's CrazyPoint while the buff
 * is active. The coefficient is the BuffInfo's overriding value when OverrideValue is set, and the
 * buff data value otherwise. CalculateDamage multiplies by it, so a coefficient of 1.5 turns 40
 * damage into 60.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class Buff_FinalDamageChange : Buff
{
    private float coefficientValue;
    private GameObject crazyEffect;

    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);

        if (buffInfo.OverrideValue)
        {
            this.coefficientValue = buffInfo.OverridedValue;
        }
        else
        {
            this.coefficientValue = buffInfo.BuffData.value;
        }

        // The effect prefab is instantiated only when CrazyPoint has no children. Later
        // applications reuse its first child, and OnRemove only deactivates it, so one instance
        // per character stays in the scene.
        if (character_goal.PointController.GetPoint("CrazyPoint", true).childCount == 0)
        {
            GameObject obj = Resources.Load("Particle/Prefab/jnb_100131") as GameObject;
            crazyEffect = UnityEngine.GameObject.Instantiate(obj, character_goal.PointController.GetPoint("CrazyPoint", true));

            crazyEffect.transform.ResetTransform(Space.Self);
        }
        else
        {
            crazyEffect = character_goal.PointController.GetPoint("CrazyPoint", true).GetChild(0).gameObject;
        }

        crazyEffect.SetActive(true);
    }

    public float CalculateDamage(float damage)
    {
        return damage * coefficientValue;
    }

    public override void OnRemove()
    {
        base.OnRemove();

        crazyEffect.SetActive(false);
    }
}
