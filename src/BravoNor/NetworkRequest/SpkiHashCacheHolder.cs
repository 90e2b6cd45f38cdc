using System;
using System.Collections.Generic;
using BravoNor.Engine.Data;

namespace BravoNor.NetworkRequest
{
	/// <summary>
	/// Hands out the pinned-certificate hashes. Callers asking before UpdateSpkiHashCacheCommand set
	/// them are answered, in order, once they are set.
	/// </summary>
	public class SpkiHashCacheHolder
	{
		private SpkiHashCache SpkiHashCache;

		private readonly List<Action<SpkiHashCache>> WaitingCallbacks = new List<Action<SpkiHashCache>>();

		public virtual void GetSpkiHashCache(Action<SpkiHashCache> callback)
		{
			if (SpkiHashCache != null)
			{
				callback(SpkiHashCache);
				return;
			}
			WaitingCallbacks.Add(callback);
		}

		public virtual void SetSpkiHashCache(SpkiHashCache spkiHashCache)
		{
			SpkiHashCache = spkiHashCache;
			List<Action<SpkiHashCache>> callbacks = new List<Action<SpkiHashCache>>(WaitingCallbacks);
			WaitingCallbacks.Clear();
			foreach (Action<SpkiHashCache> callback in callbacks)
			{
				callback(spkiHashCache);
			}
		}
	}
}
