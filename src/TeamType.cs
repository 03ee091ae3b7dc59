/*
 * The side a unit fights on: player-side units face right on the Player layer, opponents face left
 * on the Enemy layer.
 */
public enum TeamType
{
	Player,
	Opponent
}
