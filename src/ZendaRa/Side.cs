/*
 * Eight sides and corners, with Null at 0 as the unset value.
 */
using UnityEngine;

namespace ZendaRa
{
	public enum Side
	{
		Null,
		Top,
		Bottom,
		Right,
		Left,
		TopRight,
		TopLeft,
		BottomRight,
		BottomLeft
	}
}
