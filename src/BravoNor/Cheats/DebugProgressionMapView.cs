/*
 * Builds a debug list of progression-node buttons. Each AddNodeButton call clones the prefab into
 * the container and appends the index and node id to the object name and to any automation id. It
 * also forwards the button's press, which carries the button's index, out through
 * ButtonPressedSignal.
 */
using UnityEngine;
using TMPro;
using strange.extensions.signal.impl;
using BravoNor.PVE;
using BravoNor.Common;

namespace BravoNor.Cheats
{
    public class DebugProgressionMapView : strange.extensions.mediation.impl.View
    {
        public GameObject ButtonContainer;
        public GameObject ButtonPrefab;

        public readonly Signal<int> ButtonPressedSignal = new Signal<int>();

        public void AddNodeButton(string nodeName, int index, string nodeId)
        {
            var newButton = Instantiate(ButtonPrefab);
            newButton.transform.SetParent(ButtonContainer.transform, false);
            // Each new button is moved to the first sibling slot, so the most recently added
            // button comes first in the container's layout order.
            newButton.transform.SetAsFirstSibling();
            newButton.name += "_" + index + "_" + nodeId;

            var automationFindable = newButton.GetComponent<AutomationFindable>();
            if (automationFindable != null)
            {
                automationFindable.AutomationId += "_" + index + "_" + nodeId;
            }

            var pveNodeButton = newButton.GetComponent<PVENodeButtonView>();
            // Dispatch is registered directly as the listener. Listeners of ButtonPressedSignal
            // therefore receive the index that SetData stores on the next line.
            pveNodeButton.PressedSignal.AddListener(ButtonPressedSignal.Dispatch);
            pveNodeButton.SetData(nodeName, index);
        }
    }
}
