/*
 * Three social network logins, GooglePlay at 0 through FaceBook at 2.
 */
namespace ZendaRa
{
	public enum SocialNetworkType
	{
		GooglePlay,
		GameCenter,
		FaceBook
	}
}
