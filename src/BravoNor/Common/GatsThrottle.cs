/*
 * Adapts the injected GATS client to IThrottle by forwarding both queries to it unchanged.
 */
using LanroNix.Utilities;
using BravoNor.Utilities;
using strange.extensions.injector.api;

namespace BravoNor.Common
{
	public class GatsThrottle : IThrottle
	{
		[Inject]
		public GatsClientInterface GatsClient { private get; set; }

		public bool IsInitialized()
		{
			return GatsClient.IsInitialized();
		}

		public double GetSamplingValueFor(string key)
		{
			return GatsClient.GetSamplingValueFor(key);
		}
	}
}
