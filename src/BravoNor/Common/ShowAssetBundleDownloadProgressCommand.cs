/*
 * A command that instantiates the download-progress prefab from Resources. It parents the prefab
 * under the context's root view while keeping its world position.
 */
using BravoNor.Application;
using BravoNor.Utilities;

using strange.extensions.context.api;

using UnityEngine;

namespace BravoNor.Common
{
    public class ShowAssetBundleDownloadProgressCommand : TimedCommand
    {
        [Inject]
        public ResourceLoader Loader { private get; set; }

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject RootView { private get; set; }

        protected override void OnExecute()
        {
            // The command is retained until a zero-delay tween call releases it, so it completes
            // after this method returns rather than during it.
            Retain();

            GameObject loadingAssetBundleDownloadPrefab = Loader.LoadResource<GameObject>("Bootstrap/AssetBundleDownloadProgress");

            GameObject assetBundleDownloadProgress = Object.Instantiate<GameObject>(loadingAssetBundleDownloadPrefab);
            assetBundleDownloadProgress.transform.SetParent(RootView.transform, true);

            TweenFactory.GetInstance().DelayedCall(0.0f, Release);
        }
    }
}
