/*
 * Base for components that build a persistent visual effect animation from a source card and a
 * target card, tagged with an event type and an event id.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public abstract class PersistentVisualFactory : MonoBehaviour
    {
        public const int INVALID_EVENT_ID = -1;

        public AnimationEventType EventType;
        public int EventId;

        public abstract EffectAnimation CreateVisual(EffectAnimationFactory factory, CardView source, CardView target);
    }
}
