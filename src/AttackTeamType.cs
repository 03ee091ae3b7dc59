/*
 * The sides a hit may damage, as flags; tables store their sum.
 */
[System.Flags]
public enum AttackTeamType
{
	ToAllOpponent = 1,
	ToAllTeammate = 2,
	ToSelf = 4
}
