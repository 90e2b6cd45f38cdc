/*
 * Holds the current identity and auth token. It starts from the sentinel "-1" and an empty token
 * until SetIdentity is called.
 */
using BravoNor.Multiplayer.Identity;

namespace BravoNor.Identity
{
	public class IdentityProvider : AuthedIdentityProvider
	{
		private const string INVALID_IDENTITY = "-1";

		private string Identity = "-1";

		private string AuthenticationToken = string.Empty;

		public virtual bool HasIdentity()
		{
			return Identity != INVALID_IDENTITY;
		}

		public virtual void SetIdentity(string identity, string authenticationToken)
		{
			Identity = identity;
			AuthenticationToken = authenticationToken;
		}

		public virtual string GetIdentity()
		{
			// GetIdentity throws MissingIdentityException while the sentinel is set, including
			// when "-1" is passed to SetIdentity. The token getter returns whatever is stored,
			// even an empty string.
			if (!HasIdentity())
			{
				throw new MissingIdentityException();
			}
			return Identity;
		}

		public virtual string GetAuthenticationToken()
		{
			return AuthenticationToken;
		}
	}
}
