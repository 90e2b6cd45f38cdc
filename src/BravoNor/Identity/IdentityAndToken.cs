/*
 * Pairs an identity id with its authentication token.
 */
namespace BravoNor.Identity
{
	public class IdentityAndToken
	{
		public string Id;

		public string Token;
	}
}
