/*
 * Pairs an AttackData with a mutable CurrentCD float value.
 */
using UnityEngine;

public class Attack 
{
	public AttackData attackData;
	public float CurrentCD;

	public Attack(AttackData attackData, float currentCD) {
		this.attackData = attackData;
		CurrentCD = currentCD;
	}
}
