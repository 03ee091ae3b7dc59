/*
 * Persists across scenes and clears Messenger registrations after every level load.
 */
using UnityEngine;
public sealed class MessengerHelper : MonoBehaviour
{
	void Awake()
	{
		// 不同场景间穿梭就执行Cleanup。
		DontDestroyOnLoad(gameObject);
	}

	public void OnLevelWasLoaded(int unused)
	{
		Messenger.Cleanup();
	}
}
