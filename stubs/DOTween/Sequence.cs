// Stand-in for DG.Tweening (DOTween): Sequence, a composed tween (here only the jump of DOJump).
namespace DG.Tweening
{
	public sealed class Sequence : Tween
	{
		internal Sequence()
		{
		}
	}
}
