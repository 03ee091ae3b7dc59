/*
 * AI for a character that picks no movement of its own: Decide returns null. Init gives the
 * character super armor, anti-dizzy and anti-freeze buffs, each built from the buff system's
 * default data and applied with the character as both causer and target. The other overrides pass
 * straight through to BaseAI.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class BaseBuildingAI : BaseAI
{
    public override string DamagePart
    {
        get
        {
            return base.DamagePart;
        }

        set
        {
            base.DamagePart = value;
        }
    }

    public override Character CurrentTarget
    {
        get
        {
            return base.CurrentTarget;
        }

        set
        {
            base.CurrentTarget = value;
        }
    }

    public override void Init(Character character)
    {
        base.Init(character);
        // A new BuffInfo is created for each of the three buffs; the variable is only reassigned
        // between them.
        BuffInfo info = new BuffInfo(BuffSystem.GetInstance().CreateDefaultBuffData(BuffType.Buff_SuperArmor));
        BuffSystem.GetInstance().AddSingleBuff(info, character, character);
        info = new BuffInfo(BuffSystem.GetInstance().CreateDefaultBuffData(BuffType.Buff_AntiDizzy));
        BuffSystem.GetInstance().AddSingleBuff(info, character, character);
        info = new BuffInfo(BuffSystem.GetInstance().CreateDefaultBuffData(BuffType.Buff_AntiFreeze));
        BuffSystem.GetInstance().AddSingleBuff(info, character, character);
    }

    public override bool Sense()
    {
        return base.Sense();
    }

    public override bool UpdateTimer()
    {
        return base.UpdateTimer();
    }

    public override Movement Decide()
    {
        return null;
    }

    public override void Damaged(DamageInfo info)
    {
        base.Damaged(info);
    }

    public override void Killed(DamageInfo info)
    {
        base.Killed(info);
    }
}
