/*
 * A vector component, picked by the Vector2/Vector3 extension methods of ExtensionMethods.
 */
public enum Axis
{
	X,
	Y
}
