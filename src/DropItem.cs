/*
 * Serializable drop row: id, cash type, currency value and chance weight.
 */
using System;
using UnityEngine;

[Serializable]
public class DropItem
{
	public string id;
	public GameCashType cashType;
	public int currency;
	public float chance;
}
