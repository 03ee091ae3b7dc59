// Stand-in for UnityEngine.SocialPlatforms (Unity engine): ILocalUser, the signed-in player.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }

		void Authenticate(Action<bool> callback);
	}
}
