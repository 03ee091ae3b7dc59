/*
 * One shared WaitForSeconds per duration, so coroutines don't allocate a new one at every wait.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Yielders
{
	static Dictionary<float, WaitForSeconds> waitForSeconds = new Dictionary<float, WaitForSeconds>();

	public static WaitForSeconds GetWaitForSeconds(float seconds)
	{
		WaitForSeconds wait;
		if (!waitForSeconds.TryGetValue(seconds, out wait))
		{
			wait = new WaitForSeconds(seconds);
			waitForSeconds.Add(seconds, wait);
		}
		return wait;
	}
}
