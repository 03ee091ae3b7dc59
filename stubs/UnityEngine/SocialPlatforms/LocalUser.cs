// Stand-in for UnityEngine.SocialPlatforms.Impl (Unity engine): LocalUser. Sign-in always fails: there is
// no game service, so the callback gets false and the user stays unauthenticated.
using System;

namespace UnityEngine.SocialPlatforms.Impl
{
	public class LocalUser : ILocalUser
	{
		public bool authenticated
		{
			get { return false; }
		}

		public string id
		{
			get { return ""; }
		}

		public string userName
		{
			get { return ""; }
		}

		public void Authenticate(Action<bool> callback)
		{
			callback(false);
		}
	}
}
