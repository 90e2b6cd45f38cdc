/*
 * Abstract MonoBehaviour base for components that build effect visuals. Subclasses load and
 * release their assets through a ResourceCache, and produce an EffectAnimation for a card and its
 * target positions. The animation event to respond to is set in the inspector.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Game
{
    public abstract class EffectVisualFactory : MonoBehaviour, PrecacheableResource
    {
        public const int INVALID_EVENT_ID = -1;

        [UsedImplicitly]
        [SerializeField]
        protected AnimationEventType EventToRespondTo;

        public bool ApplyTargetReaction = true;
        public int EventId;
        public int OnOffId;

        public abstract void Precache(ResourceCache cache, Action onCached);

        public abstract EffectAnimation CreateVisual(EffectAnimationFactory factory,
            List<Vector3> targetPositions, CardView card);

        public abstract void Uncache(ResourceCache cache);

        /// <summary>
        /// Read-only accessor for the serialized EventToRespondTo, so other code can read the event
        /// type without reassigning it.
        /// </summary>
        public AnimationEventType EventType
        {
            get { return EventToRespondTo; }
        }
    }
}
