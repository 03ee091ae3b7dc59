// Stand-in for DG.Tweening.Plugins.Core.PathCore (DOTween): Path. src only names it in a using alias.
namespace DG.Tweening.Plugins.Core.PathCore
{
	public class Path
	{
	}
}
