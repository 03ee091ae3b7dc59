/*
 * The unit layers a hit may reach, as flags; tables store their sum (7 is all).
 */
[System.Flags]
public enum AttackTargetType
{
	ToGround = 1,
	ToSky = 2,
	ToBuilding = 4
}
