/*
 * How a damage box places its effect; the table stores it as an integer, and only 0 (the offset as
 * it is) is told apart from the rest. The code names no member.
 */
public enum OffsetType
{
}
