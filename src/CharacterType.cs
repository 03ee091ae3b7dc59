/*
 * The layer a unit moves on; the monster table stores it as an integer.
 */
public enum CharacterType
{
	Ground,
	Sky,
	Ceiling
}
