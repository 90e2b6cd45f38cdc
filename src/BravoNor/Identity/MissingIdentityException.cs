/*
 * Thrown by IdentityProvider.GetIdentity when no identity has been set.
 */
using System;

namespace BravoNor.Identity
{
	public class MissingIdentityException : Exception
	{
	}
}
