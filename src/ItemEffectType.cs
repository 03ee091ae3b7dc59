/*
 * The effect of an item, read from the item table as an integer; the code names no member.
 */
public enum ItemEffectType
{
}
