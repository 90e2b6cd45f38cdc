/*
 * Screen for the persistent store. Any instantiated prefab with a PersistentStoreView receives the
 * default tab. Once loaded, the screen requests store content, starts behavior tracking and drops
 * the tutorial prefab paths.
 */
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using UnityEngine;

namespace BravoNor.Store {
    public class StoreLoadableScreen : PrefabListLoadableScreen {

        [Inject]
        public UIBehaviorProgressTracker UIBehaviorProgressTracker { private get; set; }

        [Inject]
        public RequestStoreContentSignal RequestStoreContentSignal { private get; set; }
        public StoreTab DefaultStoreTab;
        public UIBehaviorEntrySource ScreenEntrySource;
        
        protected override void PrefabInstantiated (string prefabPath, GameObject instantiatedObject) {
            PersistentStoreView persistentStoreView = instantiatedObject.GetComponent<PersistentStoreView> ();
            if (null != persistentStoreView) {
                persistentStoreView.DefaultStoreTab = DefaultStoreTab;
            }
        }

        public override void OnScreenLoaded () {
            RequestStoreContentSignal.Dispatch ();
            StartTrackingUIBehavior ();
            // ShowStoreCommand may add the tutorial paths; removing them here keeps them out of
            // any later load of this same screen object.
            RemoveTutorialPrefabs ();
        }

        private void RemoveTutorialPrefabs () {
            PrefabPaths.Remove ("Prefabs/FTUE/CrazyDave");
            PrefabPaths.Remove ("Prefabs/FTUE/StoreTutorial");
        }

        private void StartTrackingUIBehavior () {
            // Only the Gems tab maps to GemStore; every other tab, including Packs forced by the
            // tutorial, is tracked as CardStore.
            UIBehaviorType type = (DefaultStoreTab == StoreTab.Gems) ? UIBehaviorType.GemStore : UIBehaviorType.CardStore;
            UIBehaviorProgressTracker.StartTracking (ScreenEntrySource, type);
        }
    }
}
