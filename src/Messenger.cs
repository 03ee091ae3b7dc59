/*
 * The scene-wide message board that MessengerHelper clears on every scene load. Nothing in the
 * game registers a message with it, so there is nothing to clear.
 */
public static class Messenger
{
	public static void Cleanup()
	{
	}
}
