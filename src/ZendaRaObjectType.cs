/*
 * The kind of a shop object (weapon, equipment or IAP row); tables store it as an integer.
 */
public enum ZendaRaObjectType
{
	Gun,
	Helmet,
	Cloth,
	Shoe
}
