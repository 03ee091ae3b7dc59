/*
 * How a pool creates its first objects; PER_INTERVAL spreads them over frames.
 */
public enum PreLoadType
{
	PER_INTERVAL
}
