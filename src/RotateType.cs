/*
 * How a projectile's sprite turns in flight; the projectile table stores it as an integer.
 */
public enum RotateType
{
	WithVelocity,
	Random
}
