/*
 * Attack component that tracks whether an attack is running, which characters the current attack
 * has damaged and the roll phase around the attack, and raises AttackEvent for listeners. Init
 * must run first: it creates the damaged list and the event argument objects that DoAttack and the
 * events use, then calls the base Init. DoAttack marks the attack as running and empties the
 * damaged list. FinishOneAfterRoll, FinishWholeAttack or FinishAttackWithoutResetCD clear the flag
 * again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit {
	public class Attacks_Customized : Attacks
	{
	    #region Events
	
	    public event EventHandler<AttackEventArgs> AttackEvent;
	
	    #endregion
	
	    #region Fields
		AttackEventArgs attackEventArgs;
		public int AttackCount = 0;
		/// <summary>
		/// The public CurrentAttack is a separate field from the base class's protected
		/// currentAttack; AnimationState reads this one, while CurrentAttackData reads the other.
		/// </summary>
		public int CurrentAttack;
		bool isAttacking;
		protected int afterRollCount;
		protected int currentAfterRollCount;
		
		public int[] CurrentAmmo { get { return ((Attacks_Player)this).CurrentAmmo; } }
		public int[] AmmoMax { get { return ((Attacks_Player)this).AmmoMax; } }
		public List<Attack> AttackList;
		
	    public bool IsAttacking{ get {return isAttacking;} }
	
		public List<Character> ThisAttackDamagedCharacterList;
		
		protected AttackReturnEventArgs AttackReturnEventArgs;
		
		public RollState RollState;
	
	    #endregion
	
	    #region Properties
		
		public override AnimationState AnimationState
		{
			get
			{
				// Only attack indexes 0 and 1 map to an animation; the attack's animation string
				// must exactly match an AnimationState name, since Enum.Parse throws otherwise.
				if(CurrentAttack == 0 || CurrentAttack == 1)
				{
					return (AnimationState)Enum.Parse(typeof(AnimationState), AttackList[CurrentAttack].attackData.animation);
				}
				else
				{
					return AnimationState.IDLE0;
				}
			}
		}
	
		#endregion
	
		#region Public Methods
		
		public virtual void PrepareAttackData(Character target, int attackIndex )
		{
		}
		
		public virtual void PrepareAttackData(Vector3 targetPosition, int attackIndex)
		{
		}
		
		public override void Reset ()
		{
			base.Reset ();
	
			isAttacking = false;
		}
		
		public override void GainingControl ()
		{
			base.GainingControl ();
		}
	
		public override bool LosingControl ()
		{
			return false;
		}
		
		public override Movement Init (Character character)
		{		
			isAttacking = false;
		
			ThisAttackDamagedCharacterList = new List<Character>();
		
			AttackReturnEventArgs = new AttackReturnEventArgs();
			
			attackEventArgs = new AttackEventArgs();
				
			return base.Init (character);
		}
		
		public override bool DoMove ()
		{
			return base.DoMove ();		
		}
		
		public override void Attack ()
		{
		}
	
		protected virtual void SendAttackEvent(object sender, AttackEventArgs e)
		{
			if (AttackEvent != null)
	            AttackEvent(sender,e);
		}
		
		/// <summary>
		/// Adds addTime to every attack's CurrentCD with no clamping, so a negative value shortens
		/// it; for example, CurrentCD 2 with addTime 1.5 becomes 3.5.
		/// </summary>
		public virtual void AddCD(float addTime)
		{
			for(int i = 0; i < AttackList.Count; i++)
			{
				AttackList[i].CurrentCD += addTime;
			}
		}
		
		public override bool WantsAttack()
		{
			return false;
		}
		
		public override void FinishOneAfterRoll()
		{
			isAttacking = false;
		}
		
		public virtual void FinishWholeAttack()
		{
			// Resets the after-roll counter before ending, unlike FinishOneAfterRoll, which leaves
			// it unchanged.
			currentAfterRollCount = 0;
			FinishOneAfterRoll();
		}
		
		public virtual void FinishAttackWithoutResetCD()
		{
			isAttacking = false;
		}
		
		protected override void DoAttack (AttackData attackData)
		{
			isAttacking = true;
			
			// Cleared for each attack so that a character can be recorded again by the next
			// attack; this list exists only after Init.
			ThisAttackDamagedCharacterList.Clear();
		}
		
		protected virtual void OnBeforeAttackRoll()
		{
			RollState = RollState.BEFORE_ATTACK;
		}
		
		protected virtual void OnAfterAttackRoll()
		{
			RollState = RollState.AFTER_ATTACK;
		}
		
		public virtual void RunCD()
		{
		}
		
		public virtual void AttackOver()
		{
		}
		
		#endregion
		
		#region Protected Methods
		
		protected virtual IEnumerator LaunchProjectile(string[] segmentArray, Character target, Vector3 targetPosition, string attackDataId)
		{
			yield break;
		}
		
		protected virtual IEnumerator LaunchDamageBox(string[] segmentArray, string attakDataId)
		{	
			yield break;
		}
		
		protected virtual IEnumerator LaunchDamageBox( string[] segmentArray, Vector3 targetPosition, string attackDataId)
		{	
			yield break;
		}
		
		/// <summary>
		/// Waits time seconds, then pushes the owning character by parentShift over parentShiftTime
		/// in whichever direction it faces at that moment, not the direction it faced when the
		/// coroutine started.
		/// </summary>
		protected virtual IEnumerator PushCharacterDelay(float time, float parentShift, float parentShiftTime)
		{
			yield return Yielders.GetWaitForSeconds(time);
					
			character.PushCharacter(parentShift, parentShiftTime, character.FacingDirection);
		}
	
		#endregion
	}
}
