/*
 * A poolable record of one asset bundle request. It holds the URL, a bundle name derived from it,
 * an error string, the loaded bundle, and success and error signals.
 */
using BravoNor.Engine;

using strange.extensions.signal.impl;

using System.IO;

using UnityEngine;

namespace BravoNor.Common
{
    public class AssetRequest : Poolable
    {
        public string Url { get; private set; }
        public string BundleName { get; private set; }
        public string Error { get; set; }
        public AssetBundle AssetBundle;
        public readonly Signal<AssetRequest> SuccessSignal = new Signal<AssetRequest>();
        public readonly Signal<AssetRequest> ErrorSignal = new Signal<AssetRequest>();

        /// <summary>
        /// This resets data to empty strings and null before reuse. Listeners on the two signals
        /// are not removed here.
        /// </summary>
        public virtual void HandleReturnToPool(InstanceManager instanceManager)
        {
            Url = string.Empty;
            BundleName = string.Empty;
            Error = string.Empty;
            AssetBundle = null;
        }

        public void SetUrl(string url)
        {
            Url = url;
            // The bundle name is the last path segment, e.g. "bundles/ios/ui_main" gives
            // "ui_main".
            BundleName = Path.GetFileName(url);
        }
    }
}
