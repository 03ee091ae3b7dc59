/*
 * The kind of an attack; the attack table stores it as an integer.
 */
public enum AttackType
{
	NormalAttack,
	Skill,
	PassiveAttack
}
