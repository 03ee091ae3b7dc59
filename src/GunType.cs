/*
 * The kind of a weapon; tables store it as an integer.
 */
public enum GunType
{
	HandGun,
	ShotGun,
	AWP,
	SMG,
	Compose
}
