/*
 * Extension methods of the game on .NET and Unity types.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using ZendaRa.StrategyGameKit;

public static class ExtensionMethods
{
	public static void RemoveRepeatObj<T>(this List<T> list)
	{
		List<T> distinct = list.Distinct().ToList();
		list.Clear();
		list.AddRange(distinct);
	}

	/// <summary>
	/// The character a collider belongs to (the Character on it or above it), or null.
	/// </summary>
	public static Character GetCharacter(this Collider2D collider)
	{
		return collider.GetComponentInParent<Character>();
	}

	public static Character GetCharacter(this RaycastHit2D hit)
	{
		return hit.collider == null ? null : hit.collider.GetCharacter();
	}

	/// <summary>
	/// The first descendant named name, searching each child's subtree in order, or null.
	/// </summary>
	public static Transform FindDeepChild(this Transform parent, string name)
	{
		foreach (Transform child in parent)
		{
			if (child.name == name)
				return child;
			Transform found = child.FindDeepChild(name);
			if (found != null)
				return found;
		}
		return null;
	}

	public static bool HasComponent<T>(this Transform transform) where T : Component
	{
		return transform.GetComponent<T>() != null;
	}

	public static void ResetTransform(this Transform transform, Space space)
	{
		if (space == Space.Self)
		{
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
		}
		else
		{
			transform.position = Vector3.zero;
			transform.rotation = Quaternion.identity;
		}
		transform.localScale = Vector3.one;
	}

	public static Vector2 ToVector2(this Vector3 v)
	{
		return new Vector2(v.x, v.y);
	}

	public static Vector3 ToVector3(this Vector2 v, float z)
	{
		return new Vector3(v.x, v.y, z);
	}

	/// <summary>
	/// The direction of v in degrees, counter-clockwise from +x (-180..180).
	/// </summary>
	public static float ChangeToDegree(this Vector2 v)
	{
		return (float)(System.Math.Atan2(v.y, v.x) * 180 / System.Math.PI);
	}

	/// <summary>
	/// v with the sign of one component flipped.
	/// </summary>
	public static Vector2 OverturnAxis(this Vector2 v, Axis axis)
	{
		if (axis == Axis.X)
			v.x = -v.x;
		else
			v.y = -v.y;
		return v;
	}

	public static Vector3 OverturnAxis(this Vector3 v, Axis axis)
	{
		if (axis == Axis.X)
			v.x = -v.x;
		else
			v.y = -v.y;
		return v;
	}

	/// <summary>
	/// v with one component set to value.
	/// </summary>
	public static Vector3 ModifyAxis(this Vector3 v, Axis axis, float value)
	{
		if (axis == Axis.X)
			v.x = value;
		else
			v.y = value;
		return v;
	}

	/// <summary>
	/// v with one component made positive.
	/// </summary>
	public static Vector3 Abs(this Vector3 v, Axis axis)
	{
		if (axis == Axis.X)
			v.x = Mathf.Abs(v.x);
		else
			v.y = Mathf.Abs(v.y);
		return v;
	}

	public static Vector3 ResetZ(this Vector3 v)
	{
		v.z = 0;
		return v;
	}

	/// <summary>
	/// A random value between range.x and range.y.
	/// </summary>
	public static float GetRandomValue(this Vector2 range)
	{
		return UnityEngine.Random.Range(range.x, range.y);
	}

	public static List<T> ToList<T>(T[] array)
	{
		return new List<T>(array);
	}

	/// <summary>
	/// The value of a field of obj's type (public or not) by name.
	/// </summary>
	public static object GetPrivateField(this object obj, string name)
	{
		return obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(obj);
	}
}
