/*
 * Slot holder: AttachPoint parents the shown panel, and DoSwap dispatches OnSwapSignal so that
 * listeners can exchange panels.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Quests
{
    public class QuestRollupPanelHolderView : MonoBehaviour
    {
        public Signal OnSwapSignal = new Signal();

        public GameObject AttachPoint;

        public Animator PanelAnimator;
        
        public void DoSwap()
        {
            OnSwapSignal.Dispatch();
        }
    }
}
