/*
 * A pair of ints, used as "segment x of y" for the damage boxes and bullets of one attack; Null
 * (0 of 0) marks one that belongs to no segment list.
 */
namespace ZendaRa
{
	[System.Serializable]
	public struct int2
	{
		public static readonly int2 Null = new int2(0, 0);

		public int x;
		public int y;

		public int2(int x, int y)
		{
			this.x = x;
			this.y = y;
		}
	}
}
