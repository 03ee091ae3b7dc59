/*
 * Damage grows with the distance from the causer's birth position to the hurt character, scaled by
 * 0.1. At 30 units, 10 damage becomes 10 × 30 × 0.1 = 30, and at zero distance it becomes 0.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 造成和目标之间距离成正比的伤害。
/// </summary>
public class Buff_FinalDamageChange_Distance : Buff
{
    private const float damageFactor = 0.1f;
    public Character BeHurtCharacter { private set; get; }
    private float distance;

    public float CalculateDamage(Character beHurtCharacter, float damage)
    {
        // Keeps the character from the latest call so it can be read through BeHurtCharacter.
        this.BeHurtCharacter = beHurtCharacter;
        distance = (this.character_causer.BornPosition - beHurtCharacter.transform.position).magnitude;
        return damage * distance * damageFactor;
    }
}
