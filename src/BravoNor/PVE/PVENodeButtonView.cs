/*
 * A node button that stores an index and label through SetData and dispatches that index on
 * PressedSignal when pressed.
 */
using System;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;

namespace BravoNor.PVE
{
    public class PVENodeButtonView : View
    {
        public TextMeshProUGUI Text;
        public readonly Signal<int> PressedSignal = new Signal<int>();

        /// <summary>
        /// A press before SetData is ever called dispatches -1.
        /// </summary>
        private int Index = -1;

        public void SetData(string nodeName, int index)
        {
            Index = index;
            Text.text = nodeName;
        }

        public void HandlePress()
        {
            PressedSignal.Dispatch(Index);
        }
    }
}
