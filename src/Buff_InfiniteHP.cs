/*
 * Keeps its target from dying. Init saves the real MaxBlood, raises MaxBlood and current blood to
 * int.MaxValue, and refills blood through ChangeHPEvent whenever it reaches zero or below.
 * OnRemove unsubscribes, restores MaxBlood and clamps current blood to it.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

//Buff效果 : 无限血量
public class Buff_InfiniteHP : Buff
{
    //HurtBox缓存
    private CharacterHurtBox hurtBox;

    //记录直接赋予实际血量
    private float realMaxHP;

    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
        // Saved before MaxBlood is overwritten, because OnRemove restores it from here.
        this.realMaxHP = character_goal.MaxBlood;
        character_goal.MaxBlood = int.MaxValue;
        character_goal.SetBlood(character_goal.MaxBlood);
        this.hurtBox = character_goal.CharacterHurtBox;
        //监听角色扣血事件
        character_goal.ChangeHPEvent += OnHPChanged;
    }

    //Buff移除时触发
    public override void OnRemove()
    {
        character_goal.ChangeHPEvent -= OnHPChanged;
        character_goal.MaxBlood = realMaxHP;
        if (character_goal.Blood > realMaxHP)
        {
            character_goal.SetBlood(realMaxHP);
        }
    }


    //角色扣血触发
    private void OnHPChanged(object sender, float value)
    {
        if (character_goal.Blood <= 0)
        {
            character_goal.SetBlood(int.MaxValue);
        }
    }
}
