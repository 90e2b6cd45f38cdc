/*
 * Asks the implementer to precache through a ResourceCache, with an onCached callback.
 */
using System;

namespace BravoNor.Common
{
	public interface PrecacheableResource
	{
		void Precache(ResourceCache cacher, Action onCached);
	}
}
