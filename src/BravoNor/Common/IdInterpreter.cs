/*
 * Resolves string identifiers to assets: each loader returns a success flag and puts the result in
 * an out value, and the async loader also returns its pending request.
 */
using UnityEngine;

namespace BravoNor.Common
{
	public interface IdInterpreter
	{
		bool LoadResource<T>(string identifier, out T loadedResource) where T : Object;
		bool LoadResourceAsync<T>(string identifier, System.Action<T> onResourceLoaded, out ResourceLoadRequest pendingRequest) where T : Object;
		bool LoadPrefab<T>(string identifier, out T loadedResource) where T : class;
		void UnloadAsset(string identifier);
	}
}
