/*
 * Holds a BornPosition vector; the parameterless constructor leaves it at Vector3.zero.
 */
using UnityEngine;

public class BornConfig
{
	public Vector3 BornPosition;

	public BornConfig(Vector3 BornPosition)
	{
		this.BornPosition = BornPosition;
	}

	public BornConfig()
	{
	}
}
