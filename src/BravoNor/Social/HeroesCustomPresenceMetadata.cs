/*
 * Data holder with two strings: a client version and a content version.
 */
namespace BravoNor.Social
{
	public class HeroesCustomPresenceMetadata
	{
		public string ClientVersion;
		public string ContentVersion;
	}
}
