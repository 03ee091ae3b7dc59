/*
 * What a price or a drop is paid in; tables store it as an integer (GOLD 0, DIAMOND 1, AdsPoint 3).
 * Coin is gold's other name.
 */
public enum GameCashType
{
	GOLD,
	DIAMOND,
	Coin = GOLD,
	AdsPoint = 3
}
