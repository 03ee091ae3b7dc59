/*
 * The shape of a damage box or projectile; tables store it as an integer.
 */
public enum BoxType
{
	Square,
	Circle,
	Ray
}
