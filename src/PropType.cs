/*
 * What an attack launches; the attack table stores it as an integer.
 */
public enum PropType
{
	DamageBox,
	Projectile
}
