/*
 * Pairs a character's table data with its current position.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
	public class CharacterPosition
	{
		public CharacterData characterData;
		public Vector3 positionNow;
	}
}
