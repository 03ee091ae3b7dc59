/*
 * Reusable hit payload holding the damage box, projectile and 2D collider involved. Clear nulls
 * all three so the same instance can be refilled for the next hit.
 */
using System;
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class HitEventArgs : EventArgs
{
    public DamageBox_Warrior DamageBox_Warrior;  // 不用DamageBox的原因是为了避免循环引用　　
    public Projectile_Evo Projectile_Evo;
    public Collider2D Collider2D;
    public void Clear()
    {
        DamageBox_Warrior = null;
        Collider2D = null;
        Projectile_Evo = null;
    }
}
