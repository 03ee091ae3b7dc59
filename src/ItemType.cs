/*
 * The kind of a bag item; tables and the item save files store it as an integer.
 */
public enum ItemType
{
	Consume,
	Compound_Chip,
	Compound_Full,
	Unable,
	Gun,
	Helmet,
	Cloth,
	Shoe
}
