/*
 * While the buff is active, every HP change event is answered by calling SetBlood with the current
 * blood plus the event value. The handler is added in Init and removed in OnRemove.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class Buff_InfiniteDefence : Buff
{
    private CharacterHurtBox hurtBox;

    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);

        hurtBox = character_goal.CharacterHurtBox;

        character_goal.ChangeHPEvent += OnHPChanged;
    }

    public override void OnRemove()
    {
        character_goal.ChangeHPEvent -= OnHPChanged;
    }

    private void OnHPChanged(object sender, float value)
    {
        //先回血上去，再减
        character_goal.SetBlood(character_goal.Blood + value, true);
    }
}
