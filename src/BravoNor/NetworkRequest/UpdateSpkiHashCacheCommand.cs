using BravoNor.Application;
using BravoNor.Engine.Data;

namespace BravoNor.NetworkRequest
{
	/// <summary>
	/// Sets the pinned-certificate hashes that network requests are checked against: the ones kept
	/// on the device, else the shipped defaults, which are then kept. Without either the cache is
	/// empty, and pinned connections are refused.
	/// </summary>
	public class UpdateSpkiHashCacheCommand : TimedCommand
	{
		[Inject]
		public SpkiHashCachePersister SpkiHashCachePersister { private get; set; }

		[Inject]
		public DefaultSpkiHashCacheLoader DefaultSpkiHashCacheLoader { private get; set; }

		[Inject]
		public SpkiHashCacheHolder SpkiHashCacheHolder { private get; set; }

		protected override void OnExecute()
		{
			if (SpkiHashCachePersister.FileExists())
			{
				SpkiHashCacheHolder.SetSpkiHashCache(SpkiHashCachePersister.LoadOrCreate());
				return;
			}

			DefaultSpkiHashCacheLoader.LoadHashes(HandleDefaultHashesLoaded);
		}

		private void HandleDefaultHashesLoaded(SpkiHashCache defaultHashes)
		{
			if (defaultHashes == null)
			{
				SpkiHashCacheHolder.SetSpkiHashCache(new SpkiHashCache());
				return;
			}

			SpkiHashCachePersister.Write(defaultHashes);
			SpkiHashCacheHolder.SetSpkiHashCache(defaultHashes);
		}
	}
}
