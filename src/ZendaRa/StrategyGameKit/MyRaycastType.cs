/*
 * Raycast direction flags: SIDES 3 means both sides, and ALL and ANY are both 15, so they compare
 * equal.
 */
using System;

namespace ZendaRa.StrategyGameKit
{
	[Flags]
	public enum MyRaycastType
	{
		NONE = 0,
		SIDE_LEFT = 1,
		SIDE_RIGHT = 2,
		FOOT = 4,
		HEAD = 8,
		SIDES = 3,
		ALL = 0xF,
		ANY = 0xF
	}
}
