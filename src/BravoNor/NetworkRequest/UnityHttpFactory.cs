using BravoNor.Engine;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.NetworkRequest
{
	/// <summary>
	/// Makes the HTTP clients. The game's one client is the BestHTTP wrapper, so every kind of
	/// client asked for is one of those, checked against the pinned keys.
	/// </summary>
	public class UnityHttpFactory : HttpFactory
	{
		[Inject]
		public PinnedSpkiVerifier Verifier { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		[Inject]
		public HttpResponseSender ResponseSender { private get; set; }

		public IHttp Create()
		{
			return new BestHttpWrapper(Verifier, ChannelLogger, ResponseSender);
		}

		public IHttp CreateWithoutUsingUnity()
		{
			return Create();
		}

		public IHttp CreateUsingOnlyUnity()
		{
			return Create();
		}
	}
}
