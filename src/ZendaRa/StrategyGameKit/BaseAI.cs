/*
 * Base of the monster brains. Each frame Monster.DoUpdate asks UpdateTimer (a periodic re-decision,
 * every DecideInterval seconds of the character's time; 0 means never) and then Sense (something
 * worth reacting to; nothing in the base); when either says yes, Decide picks the next Movement.
 * Init is called once with the character, Reset on every spawn from the pool, Damaged and Killed
 * when the character is hit or dies. GameOver is true once the fight has ended.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
	public abstract class BaseAI : MonoBehaviour
	{
		public float DecideInterval;

		protected Character character;
		protected float decideTimer;

		public virtual string DamagePart { get; set; }

		public virtual Character CurrentTarget { get; set; }

		protected bool GameOver
		{
			get { return FightSceneManager.Instance.GameEnd; }
		}

		public virtual void Init(Character character)
		{
			this.character = character;
		}

		public virtual void Reset()
		{
			decideTimer = 0;
			CurrentTarget = null;
			DamagePart = null;
		}

		public virtual bool UpdateTimer()
		{
			if (DecideInterval <= 0)
				return false;
			decideTimer += Time.deltaTime * character.TimeScale;
			if (decideTimer < DecideInterval)
				return false;
			decideTimer = 0;
			return true;
		}

		public virtual bool Sense()
		{
			return false;
		}

		public abstract Movement Decide();

		public virtual void Damaged(DamageInfo info)
		{
			DamagePart = info.HurtPart;
		}

		public virtual void Killed(DamageInfo info)
		{
		}
	}
}
