/*
 * Abstract base for single-card draw animations, holding the card, target hand, destination, the
 * card's index among NumCardsInAnimation and the draw type, plus an IdleSignal. Resume does
 * nothing here, so PauseAfterIdle and Resume only take effect in subclasses that override it.
 */
namespace BravoNor.Game
{
    using strange.extensions.signal.impl;
    using UnityEngine;

    public abstract class DrawCardAnimation : EffectAnimation
    {
        public readonly Signal IdleSignal = new Signal();
        public CardView Card;
        public HandView Hand;
        public int IndexInAnimation;
        public int NumCardsInAnimation;
        public Vector3 Destination;

        public DrawAnimationType AnimationType = DrawAnimationType.DirectlyToHand;
        public bool PauseAfterIdle;

        protected DrawCardAnimation()
        {
            
        }
        
        public virtual void Resume() { }
    }
}
