/*
 * The kinds of buff. Each name is the class name of its Buff component, which BuffSystem adds by
 * that name; the buff table stores the kind as an integer.
 */
namespace ZendaRa.StrategyGameKit
{
	public enum BuffType
	{
		Buff_AntiDizzy,
		Buff_AntiFreeze,
		Buff_AntiFreeze_Temp,
		Buff_AntiStiff,
		Buff_Dizzy,
		Buff_FinalDamageChange,
		Buff_FinalDamageChange_Distance,
		Buff_FinalDamageChange_Time,
		Buff_FirstAttackAward,
		Buff_Freeze,
		Buff_IgnoreCharacterCollision,
		Buff_ImmediatelyDie,
		Buff_InfiniteDefence,
		Buff_InfiniteHP,
		Buff_Invincible,
		Buff_PassThrough,
		Buff_PassThrough_Temp,
		Buff_Rush,
		Buff_SlowDown,
		Buff_Summon,
		Buff_Summon2,
		Buff_SuperArmor
	}
}
