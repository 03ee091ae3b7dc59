/*
 * Base attack behaviour layered on Movement: it holds the attack list, per-attack cooldown arrays
 * and the attacking finger, and offers virtual hooks that subclasses override to decide, start and
 * finish attacks. Here the hooks do nothing or return false, and the damage-box, particle and
 * projectile coroutines yield a single frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit {
	public class Attacks : Movement
	{
		public const float MaxXGap = 1f;
		public const float MaxScreenBoundGap = 0.2f;
		public const float ForceFractor = 5f;
		
		protected int basicAtttackIndex;
		public List<AttackData> attacks;
		
		protected bool attackReady;
		
		protected int currentAttack;
		protected bool animationReady;
		
		protected int attackFingerId;
		public int AttackFingerId
		{
			get{return attackFingerId;}
		}
		
		/// <summary>
		/// Current and maximum cooldowns, exposed through CD and CDMax; neither array is allocated
		/// here.
		/// </summary>
		protected float[] cd;
		protected float[] cdMax;
		public float[] CD{ get { return cd; } }
		public float[] CDMax{ get {return cdMax;} }
		
		protected float force;
		public override AnimationState AnimationState{ get {return AnimationState.IDLE0; } }
	
		protected Vector3 shootVector;
		/// <summary>
		/// A currentAttack of -1 means no attack and gives null; any other value indexes attacks
		/// directly.
		/// </summary>
		public virtual AttackData CurrentAttackData { get { return currentAttack == -1? null:attacks[currentAttack]; } }
	
		public override Movement Init (Character character)
		{
			base.Init(character);
			
			return this;
		}
		
		public virtual bool WantsAttack()
		{
			return false;
		}
		
		public virtual void Attack()
		{
		}
		
		public virtual void FinishOneAfterRoll()
		{
		}
		
	    public bool IsAttacking()
	    {
			return false;
	    }
		
		protected virtual void DoAttack(AttackData attackData)
		{
		}
		
		protected virtual IEnumerator LaunchDamageBox( string[] segmentArray)
		{	
			yield return null;
		}
		
		protected virtual IEnumerator PlayDamageBoxParticle(string[] segmentArray)
		{
			yield return null;
		}
		
		protected virtual IEnumerator LaunchProjectile(string[] segmentArray)
		{	
            yield return null;
		}
	}
}
