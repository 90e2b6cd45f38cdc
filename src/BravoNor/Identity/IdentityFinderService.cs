/*
 * Abstract identity finder that exposes a success signal carrying an IdentityAndToken and a
 * parameterless failure signal. Subclasses implement FindIdentity and the token getter.
 */
using BravoNor.Multiplayer.Identity;
using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
	public abstract class IdentityFinderService : AuthTokenProvider
	{
		public readonly Signal<IdentityAndToken> SuccessSignal = new Signal<IdentityAndToken>();

		public readonly Signal FailureSignal = new Signal();

		public abstract void FindIdentity();

		public abstract string GetCurrentAuthToken();
	}
}
