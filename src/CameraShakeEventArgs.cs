/*
 * Event payload holding a single damage box identifier; the parameterless constructor leaves it
 * null.
 */
using UnityEngine;
using System;

public class CameraShakeEventArgs : EventArgs
{
	/// <summary>
	/// 用于确定CameraShake的实例
	/// </summary>
	public string DamageBoxId;
	public CameraShakeEventArgs(string DamageBoxId)
	{
		this.DamageBoxId = DamageBoxId;
	}
	public CameraShakeEventArgs()
	{}
}
