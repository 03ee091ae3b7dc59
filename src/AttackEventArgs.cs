/*
 * Carries one attack's identifier, its projectile and damage box, and the current segment as
 * public fields; Clear resets all four so one instance can be refilled for another attack instead
 * of rebuilt.
 */
using System;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class AttackEventArgs : EventArgs
{
    public string attackId;
    public Projectile_Evo projectile;
    public DamageBox_Warrior damageBox;
    public int2 currentSegment;
    public AttackEventArgs()
    {
    }

    public AttackEventArgs(string attackId,Projectile_Evo projectile,DamageBox_Warrior damageBox,int2 currentSegment)
    {
        this.attackId = attackId;
        this.projectile = projectile;
        this.damageBox = damageBox;
        this.currentSegment = currentSegment;
    }

    public void Clear()
    {
        attackId = string.Empty;
        projectile = null;
        damageBox = null;
        currentSegment = int2.Null;
    }
}
