/*
 * Mutable record describing one damage box's attack, parent projectile, collider, effect object,
 * bone and team order.
 */
using UnityEngine;

public class DamageBoxInfo
{
	public string AttackId;
	public ZendaRa.StrategyGameKit.Projectile_Evo ParentProjectile;
	public float angle;
	public Collider2D Collider2D;
	public Vector3 CollisionPosition;
	public GameObject DamageBoxEffectGameObject;
	public string FollowBoneName;
	public ZendaRa.int2 orderInTeam;
	
	/// <summary>
	/// Resets the references and orderInTeam for reuse, but angle and CollisionPosition keep their
	/// previous values.
	/// </summary>
	public void Clear()
	{
		AttackId = null;
		ParentProjectile = null;
		Collider2D = null;
		DamageBoxEffectGameObject = null;
		FollowBoneName = null;
		orderInTeam = ZendaRa.int2.Null;
	}
}
