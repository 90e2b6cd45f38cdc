using System.Collections.Generic;
using BravoNor.Identity;

namespace BravoNor.Application
{
	/// <summary>
	/// Use this if you want to log the identity of the user with the error messages.
	/// </summary>
	public class IdentityErrorLogDataProvider : ICustomErrorLogDataProvider
	{
		/// <summary>
		/// Key under which the user id is attached to error logs.
		/// </summary>
		public const string KEY = "UserId";

		private readonly IdentityProvider IdentityProvider;

		public IdentityErrorLogDataProvider(IdentityProvider identityProvider)
		{
			IdentityProvider = identityProvider;
		}

		/// <summary>
		/// Returns null when there is no identity, so no user field is added.
		/// </summary>
		public KeyValuePair<string, string>? GetCustomErrorLogData()
		{
			if (IdentityProvider.HasIdentity())
			{
				return new KeyValuePair<string, string>(KEY, IdentityProvider.GetIdentity());
			}
			else
			{
				return null;
			}
		}
	}
}
