/*
 * On each hit reported by the DamageBox_Warrior on this object or a parent, pushes opponent
 * characters relative to the main player's front point. It also gives them a short
 * Buff_PassThrough_Temp buff, with the main player as causer.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

[RequireComponent(typeof(DamageBox_Warrior))]
public class PushTransormToTarget : MonoBehaviour
{
    private DamageBox_Warrior damageBox;

    private BuffData buffData;

    private BuffInfo buffInfo;

    private void OnEnable()
    {
        if (this.damageBox == null)
            this.damageBox = gameObject.GetComponent<DamageBox_Warrior>();
        if (this.damageBox == null)
            this.damageBox = gameObject.GetComponentInParent<DamageBox_Warrior>();

        // One BuffData with a duration of 0.2 is built per enable and shared by every hit.
        buffData = new BuffData();
        buffData.buffType = BuffType.Buff_PassThrough_Temp;
        buffData.duration = 0.2f;

        buffInfo = new BuffInfo(buffData);
        this.damageBox.DamageEvent += OnDamage;
    }

    private void OnDisable()
    {
        this.damageBox.DamageEvent -= OnDamage;
    }

    private void OnDamage(object sender, System.EventArgs e)
    {
        Character character_goal = (Character)sender;
        if (character_goal.TeamType == TeamType.Opponent)
        {
            float disX = GunBloodGameData.Instance.MainPlayer.PointController.GetPoint("FrontPoint").position.x -

               character_goal.PointController.GetPoint("FrontPoint").position.x;
            int direction = disX > 0 ? 1 : -1;
            // Distance is 90% of the front-point gap minus 0.2, so a gap of 3 gives 2.5. direction
            // is +1 when the player's front point lies to the right of the target.
            character_goal.PushCharacter(Mathf.Abs(disX) * 0.9f - 0.2f, 0.2f, direction);
            BuffSystem.GetInstance().AddSingleBuff(buffInfo, GunBloodGameData.Instance.MainPlayer, character_goal);
        }
    }
}
