/*
 * Pooled damage area tied to the character that caused it, with optional projectile data and the
 * damage causer's velocity, read back through read-only properties. CreateDamageBox is the static
 * entry point, where projectile data and target default to null; Init receives the same data plus
 * the parent character.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit {
	public class DamageBox : PoolObject
	{
		private const int MAX_HIT = 10;
		
		protected float duration;
		
		/// <summary>
		/// Set of int keys, so adding the same value twice keeps one entry.
		/// </summary>
		protected HashSet<int>		targetHashSet;
		
		protected DamageBoxData damageBoxData;
		public DamageBoxData DamageBoxData 
	    {
	      get { return damageBoxData; }
	    }
	    
	    protected ProjectileData projectileData;
	   	public ProjectileData ProjectileData
	    {
	        get { return projectileData; }
	    }
		
		protected Character character;
		public Character Character
		{
			get { return character; }
		}
		
		protected Vector3 damageCauserVelocity;
		public Vector3 DamageCauserVelocity
		{
			get { return damageCauserVelocity; }
		}
		
		protected RaycastHit2D[] raycastHit2DArray;
		protected int	layerMask;
		
		private Character projectileTarget;
		
		public virtual void Init(DamageBoxData damageBoxData, Character parent, Vector3 damageCauserVelocity, ProjectileData projectileData, Character target) 
		{
		}
		
		/// <summary>
		/// Waits duration seconds and then ends without any further action.
		/// </summary>
		IEnumerator Remove()
		{
			yield return new WaitForSeconds(duration);
		}
	
		void Update() 
		{
		}
		
		#region Protected Methods
		
		protected void DealWithBuffIfExist(Character character)
		{
		}
	
		#endregion
	
		#region Public Static Methods
		
		public static void CreateDamageBox(DamageBoxData damageBoxData, Character character, Vector3 basePosition, int direction, Vector3 projectileVelocity, ProjectileData projectileData = null, Character target = null) 
		{
		}
		
		#endregion
	}
}
