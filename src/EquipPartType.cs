/*
 * The body part an equipment row fits; tables store it as an integer. Head is the helmet slot's
 * other name.
 */
public enum EquipPartType
{
	Body,
	Shoe,
	Helmet,
	Head = Helmet
}
