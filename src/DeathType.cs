/*
 * How a unit dies: its death animation, a ragdoll, or both; the monster table stores it as an integer.
 */
public enum DeathType
{
	PureAnimation,
	PurePhysical,
	PhysicalMixAnimation
}
