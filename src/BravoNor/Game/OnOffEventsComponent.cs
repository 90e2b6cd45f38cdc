using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Game
{
    [System.Serializable]
    public class ToggleableEventListener
    {
        public int OnOffId;

        [HideInInspector]
        public bool HasFired;
    }

    /// <summary>
    /// Toggles the enabled state of the effect visual factories on this object
    /// that share an OnOffId, one listener per matching animation event.
    /// </summary>
    public class OnOffEventsComponent : MonoBehaviour, CardAvatarAnimationEventListener
    {
        private EffectVisualFactory[] EffectVisualFactories;
        public int EventId;

        public List<ToggleableEventListener> EventSeries;
        public bool OnOffToggle;

        public void Start()
        {
            // Cached once in Start; factories added later are not toggled.
            EffectVisualFactories = GetComponents<EffectVisualFactory>();
        }

        /// <summary>
        /// For each event in the series, if the event has not been triggered,
        /// toggle its OnOffId based on the OnOff flag, mark it as triggered and break.
        /// </summary>
        public void HandleEvent(int eventId)
        {
            if (eventId == EventId)
            {
                foreach (ToggleableEventListener eventListener in EventSeries)
                {
                    // Each matching event fires only the first unfired listener, so repeats step
                    // through the series in order; once all have fired further events do nothing.
                    if (false == eventListener.HasFired)
                    {
                        eventListener.HasFired = true;
                        SetEffectVisualFactoryEnabled(eventListener.OnOffId, OnOffToggle);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// For each event in the series, mark it as not triggered and set
        /// the factories with its OnOffId to the OnOffToggle negated.
        /// </summary>
        public void ResetState()
        {
            foreach (ToggleableEventListener eventListener in EventSeries)
            {
                eventListener.HasFired = false;
                // Sets every listed id to the opposite of OnOffToggle, the state the series counts
                // as before any event.
                SetEffectVisualFactoryEnabled(eventListener.OnOffId, !OnOffToggle);
            }
        }

        private void SetEffectVisualFactoryEnabled(int onOffId, bool toggle)
        {
            foreach (var effectFactory in EffectVisualFactories)
            {
                // All factories sharing an id are switched together.
                if (effectFactory.OnOffId == onOffId)
                {
                    effectFactory.enabled = toggle;
                }
            }
        }
    }
}
