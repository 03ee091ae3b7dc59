/*
 * Ad placement points at game start, middle and end, valued 0 to 2.
 */
using System.Security;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

namespace ZendaRa
{
	public enum AdsPosition
	{
		GameStart,
		GameMiddle,
		GameEnd
	}
}
