/*
 * Loads the built-in SPKI hash cache from the Unity resource SPKI/defaultSpkiHashCache and
 * deserializes it with the injected serialization platform. The callback runs synchronously,
 * receiving the cache, or null when the asset is missing, has no bytes, or fails to load or
 * deserialize. Each of these failures is logged on the network channel.
 */
using System;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using strange.extensions.injector.api;
using BravoNor.Engine.Data;
using UnityEngine;

namespace BravoNor.NetworkRequest
{
	public class DefaultSpkiHashCacheLoader
	{
		[Inject]
		public ISerializationPlatform SerializationPlatform { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		public virtual void LoadHashes(Action<SpkiHashCache> callback)
		{
			try
			{
				TextAsset spkiHashCacheFile = Resources.Load("SPKI/defaultSpkiHashCache") as TextAsset;

				if (spkiHashCacheFile == null)
				{
					ChannelLogger.LogError(LogChannels.NETWORK, "Cannot load default SpkiHashCache asset");

					callback(null);
					return;
				}

				byte[] incomingBytes = spkiHashCacheFile.bytes;
				if (incomingBytes == null || incomingBytes.Length == 0)
				{
					ChannelLogger.LogError(LogChannels.NETWORK, "Cannot load default SpkiHashCache -- asset has empty content");

					callback(null);
					return;
				}

				SpkiHashCache spkiHashCache = new SpkiHashCache();
				// Deserialize is handed the fresh instance to fill; no return value is used.
				SerializationPlatform.Deserialize(incomingBytes, spkiHashCache);

				callback(spkiHashCache);
			}
			catch(Exception ex)
			{
				ChannelLogger.LogError(LogChannels.NETWORK, String.Format("Cannot create SpkiHashCache from default asset: {0}", ex));
				callback(null);
			}

		}
	}
}
