/*
 * Loads a hero narrative prefab list and relays each instantiated prefab's NarrativeScreenView
 * DoneSignal as OnNarrativeComplete.
 */
using BravoNor.Common;
using BravoNor.UI;
using strange.extensions.signal.impl;

namespace BravoNor.HeroReward
{
    public class NarrativeLoadableScreen : PrefabListLoadableScreen
    {
        public readonly Signal OnNarrativeComplete;

        public NarrativeLoadableScreen()
        {
            OnNarrativeComplete = new Signal();
        }

        protected override void PrefabInstantiated(string prefabPath, UnityEngine.GameObject instantiatedObject)
        {
            // Each prefab loaded through this screen needs a NarrativeScreenView component for
            // this call.
            instantiatedObject.GetComponent<NarrativeScreenView>().DoneSignal.AddListener(OnComplete);
        }

        private void OnComplete()
        {
            OnNarrativeComplete.Dispatch();
        }
    }
}
