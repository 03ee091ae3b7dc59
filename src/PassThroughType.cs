/*
 * Whether a projectile flies on through what it hits; the projectile table stores it as an integer.
 */
public enum PassThroughType
{
	NotPass,
	DamagePass,
	NoDamagePass
}
