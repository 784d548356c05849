// Stand-in for the Facebook SDK for Unity: sign-in is not rebuilt, so there is never an access token.
namespace Facebook.Unity
{
	public class AccessToken
	{
		public static AccessToken CurrentAccessToken
		{
			get { return null; }
		}

		public string UserId
		{
			get { return null; }
		}
	}
}
