/*
 * Loads progression screen prefabs and makes sure a deck is selected. This happens once when a
 * prefab carrying a ProgressionScreenView is instantiated and again when the screen becomes
 * interactive. At that second point it also signals the end of the map transition and refreshes
 * deck selection.
 */
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Decks;
using BravoNor.DeckEditor.Selector;
using BravoNor.ProgressionScreen;
using UnityEngine;

namespace BravoNor.HeadQuarters
{
    public class ProgressionLoadableScreen : PrefabListLoadableScreen
    {
        public ProgressionLoadableScreen() : base()
        { }

        [Inject]
        public RefreshDeckSelectionSignal RefreshDeckSelectionSignal { private get; set; }

        [Inject]
        public SelectedDeckPersister SelectedDeckPersister { private get; set; }

        [Inject]
        public UIBehaviorTransitionEndSignal TransitionEndSignal { private get; set; }

        protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
        {
            var progressionScreenView = instantiatedObject.GetComponent<ProgressionScreenView>();
            if (progressionScreenView != null)
            {
                SelectedDeckPersister.EnsureDeckIsSelected();
            }
        }

        public override void OnScreenInteractive()
        {
            // The transition end is dispatched before the base call. The deck refresh comes after
            // a deck is ensured, so the refreshed selection has a deck.
            TransitionEndSignal.Dispatch(UIBehaviorTransitionTrackerScreen.Map, null);
            base.OnScreenInteractive();
            SelectedDeckPersister.EnsureDeckIsSelected();
            RefreshDeckSelectionSignal.Dispatch();
        }
    }
}
