using System;
using System.Collections.Generic;
using strange.extensions.injector.api;
using System.Threading;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Common
{

	/// <summary>
	/// A LoadedAssetBundle is a reference counted AssetBundle. When you ask the AssetBundleHeap
	/// for an AssetBundle, this is the wrapper that the heap gives you. When you receive this wrapper,
	/// you have to ReleaseBundle it once you no longer want to use it.
	/// </summary>
	public class LoadedAssetBundle
	{
		public AssetBundle AssetBundle;
		public int RefCount;

		public LoadedAssetBundle(AssetBundle bundle)
		{
			RefCount = 1;
			AssetBundle = bundle;
		}
	}

	/// <summary>
	/// The AssetBundleHeap is a singleton which manages retrieving AssetBundles. An assetbundle is a collection of
	/// Unity assets. These assets can be Textures, Shaders, Prefabs, and so on. Since we have been using resources
	/// quite a bit, including duplicating some resources, we are taking advantage of unity's asset bundle system which
	/// allows us to remove duplicated data, and load only when we need the assets from the bundle.
	///
	/// The AssetBundle class has a managed component, and an unmanaged component. Unmanaged component lives on the
	/// native heap, and is not collected by the garbage collector. What this means is that if we don't manage the
	/// lifetime of an AssetBundle, we will leak memory. This is the purpose of the AssetBundleHeap class. It abstracts
	/// away the memory management of the unamanaged memory from the rest of the game code, and guarantees that we
	/// don't leak memory via AssetBundles.
	///
	/// To use the heap, you simply ask it for a bundle by its name - Heap.GetBundle("stringname"). To release this
	/// bundle when you no longer need it, call Heap.ReleaseBundle("stringname").
	/// </summary>
	public class AssetBundleHeap
	{
		/// <summary>
		/// These tables are static, so all heap instances share the same loaded bundles and
		/// reference counts.
		/// </summary>
		private static readonly Dictionary<string, LoadedAssetBundle> LoadedBundles = new Dictionary<string, LoadedAssetBundle>();
		private static readonly Dictionary<string, List<string>> BundleDependencies = new Dictionary<string, List<string>>();
		private static readonly HashSet<string> PendingLoads = new HashSet<string>();

		[Inject]
		public AssetBundleCacheInterface CacheInterface { private get; set; }
		
		[Inject]
		public ChannelLogger Logger { private get; set; }

		public static readonly HashSet<string> BundlesUsed = new HashSet<string>();

		public AssetPathsManifest AssetPathsManifest;

		public enum LoadingPermission
		{
			Allowed,
			NotAllowed
		}

		/// <summary>
		/// If the bundle is already loaded increment its reference count, otherwise load it and set its
		/// reference count to 1.
		/// </summary>
		/// <param name="bundleName"> name of the bundle, something like "stringbundle". </param>
		/// <param name="permission"> Is loading allowed. A bundle MUST be loaded before calling GetBundle if loading is not allowed, otherwise
		/// an exception will be thrown. </param>
		public AssetBundle GetBundle(string bundleName, LoadingPermission permission)
		{
			if (string.IsNullOrEmpty(bundleName))
			{
				Logger.LogWarning("RESOURCE_LOADING", "Trying to get assetbundle with null/empty name");
				return null;
			}
				
			Logger.LogVerbose("RESOURCE_LOADING", $"Getting bundle {bundleName}");

			LoadedAssetBundle loadedAssetBundle;
			if (LoadedBundles.TryGetValue(bundleName, out loadedAssetBundle))
			{
				Logger.LogVerbose("RESOURCE_LOADING", $"{bundleName} already loaded");
				loadedAssetBundle.RefCount++;
				return loadedAssetBundle.AssetBundle;
			}

			if (permission == LoadingPermission.NotAllowed)
			{
				// Loading is not allowed, so a bundle not yet loaded is an error here rather than
				// a load.
				throw new InvalidOperationException("Trying to get a bundle that hasn't been loaded: " + bundleName);
			}

			LoadBundle(bundleName);
			// LoadBundle can return without adding an entry, for example when the bundle is not
			// cached, so null is possible.
			return LoadedBundles.TryGetValue(bundleName, out loadedAssetBundle) ? loadedAssetBundle.AssetBundle : null;
		}

		/// <summary>
		/// If the bundle is already loaded, increment its reference count, otherwise load it.
		/// </summary>
		/// <param name="bundleName"></param>
		public void LoadBundle(string bundleName)
		{
			if (string.IsNullOrEmpty(bundleName))
			{
				Logger.LogWarning("RESOURCE_LOADING", "Trying to load assetbundle with null/empty name");
				return;
			}
			
			LoadedAssetBundle loadedAssetBundle;
			if (LoadedBundles.TryGetValue(bundleName, out loadedAssetBundle))
			{
				Logger.LogDebug("RESOURCE_LOADING", $"{bundleName} already loaded");
				loadedAssetBundle.RefCount++;
				return;
			}

			// Simulated and download-disabled modes keep a counted entry with a null bundle, so
			// Get and Release stay balanced without any file.
			if (AssetBundlePrefs.SimulateBundles || AssetBundlePrefs.DisableAssetBundleDownload)
			{
				Logger.LogVerbose("RESOURCE_LOADING", "[Simulate] adding bundle " + bundleName);
				var simulatedEntry = new LoadedAssetBundle(null);
				LoadedBundles.Add(bundleName, simulatedEntry);
				BundlesUsed.Add(bundleName);
				return;
			}
			
			var loadStart = Time.realtimeSinceStartup;

			// A name in PendingLoads means this bundle is being loaded higher up the same
			// recursion, which happens with circular dependencies; returning here ends the
			// recursion.
			if (PendingLoads.Contains(bundleName))
			{
				Logger.LogError("RESOURCE_LOADING", () => $"bundle '{bundleName}' was loaded while already loading!");
				return;
			}
			Logger.LogDebug("RESOURCE_LOADING", $"Loading asset bundle {bundleName} from thread {Thread.CurrentThread.ManagedThreadId}");
			
			PendingLoads.Add(bundleName);
			
			if (AssetPathsManifest == null)
			{
				PendingLoads.Remove(bundleName);
				Logger.LogError("RESOURCE_LOADING", $"Trying to load assetbundle {bundleName} before AssetPathsManifest is loaded!");
				return;
			}

			var cachedVersion = CacheInterface.GetCachedVersion(bundleName);

			var bundlePath = AssetBundleUtilities.GetPathForBundle(bundleName, cachedVersion ?? 0);
			// The path is built before the check, but only used when a cached version exists.
			if (!cachedVersion.HasValue)
			{
				PendingLoads.Remove(bundleName);
				Logger.LogError("RESOURCE_LOADING", $"Tried to load an AssetBundle that wasn't cached [{bundleName}]. Ignoring the load.");
				return;
			}

			List<string> dependencies = AssetPathsManifest.GetAllDependencies(bundleName);
			if (dependencies.Count > 0)
			{
				Logger.LogDebug("RESOURCE_LOADING", $"Loading {dependencies.Count} dependencies");
			}
			
			// Dependencies are loaded first so their references are held before this bundle loads;
			// each one gains a count that ReleaseBundle gives back.
			foreach (var depName in dependencies)
			{
				LoadBundle(depName);
			}
			BundleDependencies.Add(bundleName, dependencies);

			var assetBundle = AssetBundle.LoadFromFile(bundlePath);
			if (assetBundle == null)
			{
				var errorMessage = $"Failed to load {bundleName} from {bundlePath}";
				Logger.LogError("RESOURCE_LOADING", errorMessage);
				CacheInterface.FullCacheAudit("all_bundles");
				// The pending name, recorded dependencies and their counts are given back before
				// the throw, so a later load of the same bundle can try again.
				PendingLoads.Remove(bundleName);
				BundleDependencies.Remove(bundleName);
				foreach (var depName in dependencies)
				{
					ReleaseBundle(depName);
				}
				throw new System.ArgumentNullException(errorMessage);
			}
			
			var loadElapsedTime = Time.realtimeSinceStartup - loadStart;
			Logger.LogDebug("RESOURCE_LOADING", () => $"It took {(loadElapsedTime * 1000f).ToString("0.0000")} milliseconds to load assetbundle {bundleName} from {bundlePath}.");

			PendingLoads.Remove(bundleName);

			assetBundle.name = bundleName;

			var loadedBundle = new LoadedAssetBundle(assetBundle);
			LoadedBundles.Add(bundleName, loadedBundle);
			BundlesUsed.Add(bundleName);
		}

		/// <summary>
		/// If the bundle is loaded, decrease its reference count. If it is
		/// 0, unload the bundle and release the reference held by the clients.
		/// </summary>
		/// <param name="bundleName"></param>
		public void ReleaseBundle(string bundleName)
		{
			LoadedAssetBundle loadedAssetBundle;
			if (!LoadedBundles.TryGetValue(bundleName, out loadedAssetBundle))
			{
				Logger.LogWarning("RESOURCE_LOADING", $"Trying to ReleaseBundle {bundleName}, but it isn't loaded!");
				return;
			}

			// Dependencies are released only when this bundle's own count reaches zero, which
			// mirrors the single increment each got in LoadBundle.
			if (--loadedAssetBundle.RefCount == 0)
			{
				if (loadedAssetBundle.AssetBundle != null)
				{
					var unloadStart = Time.realtimeSinceStartup;

					loadedAssetBundle.AssetBundle.Unload(true);
					
					var elapsedTime = Time.realtimeSinceStartup - unloadStart;
					Logger.LogDebug("RESOURCE_LOADING", () => $"It took {(elapsedTime * 1000f).ToString("0.0000")} milliseconds to unload assetbundle {bundleName}.");
				}
				LoadedBundles.Remove(bundleName);

				List<string> dependencies;
				if (BundleDependencies.TryGetValue(bundleName, out dependencies))
				{
					for (var i = 0; i < dependencies.Count; ++i)
					{
						ReleaseBundle(dependencies[i]);
					}

					BundleDependencies.Remove(bundleName);
				}
			}
		}

		/// <summary>
		/// Unload(false) frees the bundle data but leaves objects already loaded from it alive; all
		/// counts are lost, so later Release calls only log warnings.
		/// </summary>
		public void SoftUnloadAllLoadedBundles() // Unload all loaded bundles without removing them from management.
		{
			UnloadAllLoadedBundles(false);
		}
		
		private void UnloadAllLoadedBundles(bool forceUnload)
		{
			foreach(var bundle in LoadedBundles)
			{
				if (bundle.Value.AssetBundle != null)
				{
					bundle.Value.AssetBundle.Unload(forceUnload);
				}
			}

			if (PendingLoads.Count > 0)
			{
				Logger.LogError("RESOURCE_LOADING", "Trying to clear all loaded bundles but a load is pending.");
			}
			
			LoadedBundles.Clear();
			BundleDependencies.Clear();
			PendingLoads.Clear();
		}

		public bool IsBundleLoaded(string bundleName)
		{
			return LoadedBundles.ContainsKey(bundleName);
		}

		public int GetNumLoadedBundles()
		{
			return LoadedBundles.Count;
		}
	}
}
