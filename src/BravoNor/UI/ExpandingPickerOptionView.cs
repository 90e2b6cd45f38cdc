/*
 * Base option view whose members do nothing, left for subclasses to override.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.UI
{
    public class ExpandingPickerOptionView : View
    {
        public virtual void SetImage(Sprite sprite)
        {
        }

        public virtual void SetEnabled(bool isEnabled)
        {
        }

        public virtual void SetNew(bool isNew)
        {
        }

        /// <summary>
        /// ExpandingPickerView.AddOption calls AddListener on this, so a subclass must return a
        /// non-null Signal.
        /// </summary>
        public virtual Signal TapSignal
        {
            get
            {
                return null;
            }
        }
    }
}
