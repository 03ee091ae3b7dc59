/*
 * Moves all of the target's colliders to the PassThrough layer while the buff is active. The layer
 * read at Init is saved and restored on removal.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 用于敌武平时设置为非碰撞，并使敌人穿人无碰撞。
/// </summary>
public class Buff_IgnoreCharacterCollision : Buff
{
    private int layer;

    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
        // If another layer change is active when this buff is applied, the saved value is that
        // changed layer.
        layer = character_goal.ColliderController.GetCurrentLayer();
        character_goal.ColliderController.SetAllLayerMask(LayerMask.NameToLayer("PassThrough"));
    }

    public override void OnRemove()
    {
        character_goal.ColliderController.SetAllLayerMask(layer);
    }
}
