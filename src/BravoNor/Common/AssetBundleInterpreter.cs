/*
 * Turns a short identifier into a project asset path, then loads, async-loads or unloads it
 * through the bundle manager. It does so only when the path provider lists that path as bundled;
 * otherwise the load methods report failure with a null result.
 */
using System;
using UnityEngine;

namespace BravoNor.Common
{
	public class AssetBundleInterpreter : IdInterpreter
	{
		readonly AssetBundleManager AssetBundleLoader;
		readonly AssetPathProviderInterface PathProvider;

		public AssetBundleInterpreter(AssetBundleManager abLoader, AssetPathProviderInterface pathProvider)
		{
			AssetBundleLoader = abLoader;
			PathProvider = pathProvider;
		}

		/// <summary>
		/// Identifiers starting with "assets" in any letter case pass through unchanged; anything
		/// else goes under Assets/Ship/, so "Hull" becomes "Assets/Ship/Hull". Applying it twice
		/// gives the same result, which LoadPrefab relies on when it calls LoadResource.
		/// </summary>
		private string IdToAssetPath(string identifier)
		{
			if(identifier.StartsWith("assets", true, null))
				return identifier;
			return "Assets/Ship/" + identifier;
		}

		public bool LoadResource<T>(string identifier, out T loadedResource) where T : UnityEngine.Object
		{
			loadedResource = null;
			identifier = IdToAssetPath(identifier);

			if (PathProvider.IsAssetBundled(identifier))
			{
				loadedResource = AssetBundleLoader.LoadAssetBlocking<T>(identifier);
			}

			return loadedResource != null;
		}

		public bool LoadResourceAsync<T>(string identifier, Action<T> onResourceLoaded, out ResourceLoadRequest pendingRequest) where T : UnityEngine.Object
		{
			pendingRequest = null;
			identifier = IdToAssetPath(identifier);

			if (PathProvider.IsAssetBundled(identifier))
			{
				pendingRequest = AssetBundleLoader.LoadAssetAsync<T>(identifier, onResourceLoaded);
			}

			return pendingRequest != null;
		}

		public bool LoadPrefab<T>(string identifier, out T loadedResource) where T : class
		{
			loadedResource = null;
			identifier = IdToAssetPath(identifier);

			GameObject prefabResource;
			if (!LoadResource(identifier, out prefabResource))
			{
				return false;
			}

			// Returns true once the GameObject loads, even if it has no T component;
			// loadedResource is then null.
			loadedResource = prefabResource.GetComponent<T>();

			return true;
		}

		public void UnloadAsset(string identifier)
		{
			identifier = IdToAssetPath(identifier);

			if (PathProvider.IsAssetBundled(identifier))
			{
				AssetBundleLoader.UnloadAsset(identifier);
			}
		}
	}
}
