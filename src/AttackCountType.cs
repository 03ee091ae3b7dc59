/*
 * Whether a damage box hits only the nearest target or every target; the table stores it as an integer.
 */
public enum AttackCountType
{
	One,
	RangeAttack
}
