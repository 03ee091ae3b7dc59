// Stand-in for UnityEngine (Unity engine): Social, the front of the social platform. The local user is
// never signed in, so a reported score calls back false.
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine
{
	public static class Social
	{
		static readonly ILocalUser user = new LocalUser();

		public static ILocalUser localUser
		{
			get { return user; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			callback(user.authenticated);
		}
	}
}
