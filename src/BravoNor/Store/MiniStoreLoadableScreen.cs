/*
 * Screen that passes the mini store request config to any instantiated prefab with a MiniStoreView
 * and starts UI behavior tracking once loaded. Its entry source and type must be set before
 * loading.
 */
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using UnityEngine;

namespace BravoNor.Store {
    public class MiniStoreLoadableScreen : PrefabListLoadableScreen {

        [Inject]
        public UIBehaviorProgressTracker UIBehaviorProgressTracker { private get; set; }
        public MiniStoreRequestConfig MiniStoreRequestConfig;
        public UIBehaviorEntrySource ScreenEntrySource;
        /// <summary>
        /// Defaults to MiniStore; ShowMiniStoreCommand overwrites it only when the request config
        /// carries a type.
        /// </summary>
        public UIBehaviorType UIBehaviorType = UIBehaviorType.MiniStore;

        protected override void PrefabInstantiated (string prefabPath, GameObject instantiatedObject) {
            MiniStoreView miniStoreView = instantiatedObject.GetComponent<MiniStoreView> ();
            if (null != miniStoreView) {
                miniStoreView.Config = MiniStoreRequestConfig;
            }
        }

        public override void OnScreenLoaded() {
            StartTrackingUIBehavior ();
        }

        private void StartTrackingUIBehavior () {
            UIBehaviorProgressTracker.StartTracking (ScreenEntrySource, UIBehaviorType);
        }
    }
}
