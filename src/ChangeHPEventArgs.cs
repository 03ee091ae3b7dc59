/*
 * Event payload for a hit point change, holding the amount and, optionally, the DamageInfo behind
 * it. The one-argument constructor leaves damageInfo null, so handlers must allow for that.
 */
using System;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 			角色血量改变事件的参数类
/// </summary>
public class ChangeHPEventArgs : EventArgs
{
    public float changeValue;
    public DamageInfo damageInfo;
    public ChangeHPEventArgs(float changeValue)
    {
        this.changeValue = changeValue;
    }
    public ChangeHPEventArgs(float changeValue, DamageInfo damageInfo)
    {
        this.changeValue = changeValue;
        this.damageInfo = damageInfo;
    }
}
