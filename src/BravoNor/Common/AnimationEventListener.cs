using System;
using BravoNor.DeckEditor;
using BravoNor.UI;

using UnityEngine;

namespace BravoNor.Common
{
    /// <summary>
    /// This component is needed to relay events from the animation since the event handlers
    /// are not in the animation object.
    /// </summary>
    public class AnimationEventListener : MonoBehaviour
    {
        /// <summary>
        /// Empty default handlers mean raising these never needs a null check.
        /// </summary>
        public event EventHandler AnimationComplete = (a, b) => { };

        public event EventHandler AnimationStarted = (a, b) => { };

        public event EventHandler<CustomAnimationEventEventArgs> AnimationTriggeredCustomEvent = (a, b) => { };

        /// <summary>
        /// Unity finds these methods by name from the animation event function names set in the
        /// clips.
        /// </summary>
        public void OnAnimationStarted(AnimationEvent animationEvent)
        {
            // The event args are null, so subscribers must not read them.
            AnimationStarted(this, null);
        }

        public void OnAnimationComplete(AnimationEvent animationEvent)
        {
            AnimationComplete(this, null);
        }

        /// <summary>
        /// This function is called on animation events with the function name OnCustomAnimationEvent Which follows
        /// the same pattern as the OnAnimationStarted and OnAnimationComplete functions. These take an animationEvent
        /// but don't do anything with it.
        /// </summary>
        /// <param name="animationEvent"></param>
        public void OnCustomAnimationEvent(AnimationEvent animationEvent)
        {
            AnimationTriggeredCustomEvent(this, new CustomAnimationEventEventArgs(animationEvent));
        }
    }
}
