/*
 * The stat an equipment property raises; tables store it as an integer.
 */
public enum EquipPropertyType
{
	Health,
	Defence
}
