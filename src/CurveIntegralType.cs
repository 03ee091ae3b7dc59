/*
 * How CurveData reads its curve: None gives the curve value times YmapToValue; any other value gives
 * the curve value as a share of the sum over TotalBlocks even steps, times TotalIntegral.
 */
public enum CurveIntegralType
{
	None,
	Integral
}
