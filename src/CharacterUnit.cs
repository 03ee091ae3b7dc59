/*
 * Serializable entry built by the opponent-list getters: Id, nextGap and optional BornConfig.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterUnit 
{
	public string Id;

	public float nextGap;

	public bool useBornConfig;

	public BornConfig bornConfig;
}
