/*
 * Loads assets out of bundles held by a heap, either synchronously or by scheduling a coroutine
 * that waits on Unity's async bundle load. Each load first maps the asset path to a bundle name
 * and a usable asset name through the path provider. It then gets the bundle from the heap with
 * loading allowed, passes the usable name to FtueAssetBundleTracker and reads the asset. Unloading
 * releases the whole bundle that contains the asset.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using BravoNor.Engine;
using BravoNor.Common;

namespace BravoNor.Common
{
	public class AssetBundleManager
	{
		[Inject]
		public AsyncScheduler Scheduler { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

		[Inject]
		public AssetBundleHeap AssetBundleHeap { private get; set; }

		[Inject]
		public AssetPathProviderInterface PathProvider { private get; set; }

		[Inject]
		public FtueAssetBundleTracker FtueAssetBundleTracker { private get; set; }

		[Profiled]
		public AssetType LoadAssetBlocking<AssetType> (string assetName) where AssetType : UnityEngine.Object
		{
			string bundleName = PathProvider.AssetPathToBundleName (assetName);
			// An empty bundle name means the provider has no entry for this path, so there is
			// nothing to load.
			if (string.IsNullOrEmpty (bundleName)) {
				return null;
			}

			// This is only logged; the load still goes ahead through GetBundle below.
			if (!AssetBundleHeap.IsBundleLoaded (bundleName)) {
				Logger.LogVerbose ("RESOURCE_LOADING", string.Format ("Calling LoadAssetBlocking for '{0}' without loading the bundle '{1}' first", assetName, bundleName));
			}
			// Timing starts before GetBundle, so the logged time includes fetching the bundle;
			// 0.0123 s logs as 12.3000 milliseconds.
			float loadStartTime = Time.realtimeSinceStartup;

			AssetBundle bundle = AssetBundleHeap.GetBundle (bundleName, AssetBundleHeap.LoadingPermission.Allowed);

			string realPath = PathProvider.AssetPathToUsableAssetName (assetName);
			FtueAssetBundleTracker.ProcessForMissingAsset (realPath);

			if (bundle == null) {
				Logger.LogError("RESOURCE_LOADING", () => { return string.Format ("Null bundle loaded [{0}] while trying to load asset [{1}]", bundleName, realPath); });
				return null;
			}

			// LoadAsset gives null when the bundle has no asset of that name and type, and that
			// null is returned as is.
			AssetType result = bundle.LoadAsset<AssetType> (realPath);
			float elapsedTime = Time.realtimeSinceStartup - loadStartTime;

			Logger.LogDebug ("RESOURCE_LOADING", () => { return string.Format ("It took {0} milliseconds to load {1} from asset bundles.", (elapsedTime * 1000f).ToString ("0.0000"), realPath); });

			return result;
		}

		public ResourceLoadRequest LoadAssetAsync<AssetType> (string assetName, System.Action<AssetType> onResourceLoaded) where AssetType : UnityEngine.Object
		{
			// Start time is taken before any lookup, so the time logged on completion covers the
			// synchronous bundle fetch as well as the async read.
			float startTime = Time.realtimeSinceStartup;

			string bundleName = PathProvider.AssetPathToBundleName(assetName);
			if (string.IsNullOrEmpty(bundleName)) {
				return null;
			}

			if (!AssetBundleHeap.IsBundleLoaded (bundleName)) {
				Logger.LogWarning ("RESOURCE_LOADING", string.Format ("Calling LoadAssetAsync for {0} without loading its bundle first. Loading the bundle in a blocking manner.", bundleName));
			}

			//If the bundle isn't loaded, this block could be an issue
			AssetBundle bundle = AssetBundleHeap.GetBundle (bundleName, AssetBundleHeap.LoadingPermission.Allowed);

			string realPath = PathProvider.AssetPathToUsableAssetName(assetName);
			Logger.LogDebug ("RESOURCE_LOADING", string.Format("Loading {0} from bundle {1} using name {2}", assetName, bundleName, realPath));

			FtueAssetBundleTracker.ProcessForMissingAsset(realPath);

			if (bundle == null)
			{
				Logger.LogError("RESOURCE_LOADING", () => { return string.Format ("Null bundle loaded [{0}] while trying to load asset [{1}]", bundleName, realPath); });
				return null;
			}

			// The callback fires later from a scheduled coroutine, never before this method
			// returns; the returned request is what the completion step checks for cancellation.
			ResourceLoadRequest resourceLoadRequest = LoadAssetFromBundleAsync<AssetType>(bundle, realPath, startTime, onResourceLoaded);

			return resourceLoadRequest;
		}

		/// <summary>
		/// yield return 0 waits one frame, so the callback runs on the next frame rather than at
		/// once.
		/// </summary>
		IEnumerator AssetDatabaseLoadAfterWait(System.Action onRequestComplete)
		{
			yield return 0;
			onRequestComplete();
		}

		private ResourceLoadRequest LoadAssetFromAssetDatabaseAsync<AssetType> (string assetPath, float startTime, System.Action<AssetType> onResourceLoaded) where AssetType : Object
		{
			UnityResourceLoadRequest resourceLoadRequest = new UnityResourceLoadRequest();

			Scheduler.ScheduleCoroutine(AssetDatabaseLoadAfterWait((delegate {
			})));

			return resourceLoadRequest;
		}

		/// <summary>
		/// Yielding the AssetBundleRequest suspends the coroutine until Unity finishes the load.
		/// </summary>
		IEnumerator WaitForAssetBundleLoad(AssetBundleRequest unityLoadReq, System.Action onRequestComplete)
		{
			yield return unityLoadReq;
			onRequestComplete();
		}

		private ResourceLoadRequest LoadAssetFromBundleAsync<AssetType>(AssetBundle bundle, string assetName, float startTime, System.Action<AssetType> onResourceLoaded) where AssetType : UnityEngine.Object
		{
			var unityLoadReq = bundle.LoadAssetAsync<AssetType>(assetName);
			var resourceLoadRequest = new UnityResourceLoadRequest();

			Scheduler.ScheduleCoroutine(WaitForAssetBundleLoad(unityLoadReq, () => 
			{
				float elapsedTime = Time.realtimeSinceStartup - startTime;

				Logger.LogDebug("RESOURCE_LOADING", () => { return string.Format("It took {0} milliseconds to asynchronously load {1} from asset bundles.", (elapsedTime * 1000f).ToString("0.0000"), assetName); });

				// A cancelled request still logs its timing but never reaches onResourceLoaded.
				if (resourceLoadRequest.IsCanceled())
				{
					return;
				}

				Logger.LogDebug("RESOURCE_LOADING", () => { return string.Format("{0} is {1} (type: {2}) [{3}]", assetName, unityLoadReq.asset == null ? "NULL" : "not null", unityLoadReq.asset == null ? "NULL" : unityLoadReq.asset.GetType().ToString(), typeof(AssetType)); });
			
				// The as cast yields null when the loaded asset is missing or not an AssetType, so
				// the callback must handle null.
				onResourceLoaded(unityLoadReq.asset as AssetType);
			
			}));

			return resourceLoadRequest;
		}

		/// <summary>
		/// Releases the bundle that holds the asset, not just the one asset; paths that map to no
		/// bundle are ignored.
		/// </summary>
		public void UnloadAsset(string resourcePath)
		{
			string bundleName = PathProvider.AssetPathToBundleName(resourcePath);
			if (!string.IsNullOrEmpty(bundleName))
			{
				AssetBundleHeap.ReleaseBundle(bundleName);
			}
		}
	}
}
