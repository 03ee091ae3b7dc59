// Stand-in for UnityEngine.SocialPlatforms (Unity engine): IUserProfile.
namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string id { get; }

		string userName { get; }
	}
}
