/*
 * Abstract base for one-time-effect reveal animations; it holds the card, hand and target ids and
 * protected fields for their resolved views.
 */
using BravoNor.Engine;

namespace BravoNor.Game
{
    public abstract class RevealOneTimeEffectAnimation : EffectAnimation
    {
        public int CardId;
        public int HandId;
        public int TargetId;

        protected CardView Card;
        protected HandView Hand;
        protected ViewObject Target;
    }
}
