/*
 * The flight path of a projectile; the projectile table stores it as an integer.
 */
public enum PathType
{
	StraightLine_NoTarget,
	StraightLine_AimTarget,
	Parabola_NoTarget,
	Parabola_AimTarget
}
