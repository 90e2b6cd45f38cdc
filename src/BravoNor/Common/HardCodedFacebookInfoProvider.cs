/*
 * Facebook info provider that always reports no connection and an empty ID.
 */
namespace BravoNor.Common
{
	public class HardCodedFacebookInfoProvider : FacebookInfoProvider
	{
		public HardCodedFacebookInfoProvider()
		{
		}

		public bool IsFacebookConnected()
		{
			return false;
		}

		public string GetFacebookId()
		{
			return string.Empty;
		}
	}
}
