/*
 * The kind of response an EventResponder gives; None is the default.
 */
public enum ActionResponseType
{
	None
}
