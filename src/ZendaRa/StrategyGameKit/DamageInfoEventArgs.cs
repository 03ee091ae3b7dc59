/*
 * Event payload wrapping one DamageInfo, which only this class or subclasses can set, through the
 * constructor or the virtual UpdateDamageInfoEventArgs, so one instance can be reused.
 */
using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class DamageInfoEventArgs : EventArgs
    {
        public DamageInfoEventArgs()
        {
        }

        public DamageInfoEventArgs(DamageInfo damageInfo)
        {
            this.DamageInfo = damageInfo;
        }
        public DamageInfo DamageInfo { get; protected set; }

        public virtual void UpdateDamageInfoEventArgs(DamageInfo damageInfo)
        {
            this.DamageInfo = damageInfo; 
        }
    }
}
