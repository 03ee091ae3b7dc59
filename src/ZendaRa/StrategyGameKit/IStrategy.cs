/*
 * Combat stat contract; Blood has no setter, so through this interface it can be changed only via
 * SetBlood, beside max blood, team, attack, defence and buffs.
 */
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit
{
	public interface IStrategy
	{
		float MaxBlood { get; set; }

		float Blood { get; }

		global::TeamType TeamType { get; set; }

		float DefenceValue { get; set; }

		float AttackValue { get; set; }

		List<Buff> BuffList { get; set; }

		void SetBlood(float blood, bool showUI);

		void OnHPChanged(float value);

		void CalculateProperty();
	}
}
