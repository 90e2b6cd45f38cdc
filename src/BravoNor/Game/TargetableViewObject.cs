using UnityEngine;
using BravoNor.Engine;

namespace BravoNor.Game
{
    public interface TargetableViewObject : ViewObject
    {
        /// <summary>
        /// The position is in 2D view space, the same space Overlaps uses.
        /// </summary>
        bool HandleCardHover(Vector2 cardPosition);       // returns true if the card was able to be targeted
        void SetTargetState(TargetState state);           // The callers decide what the visual representation should be

        // Create gesture data that says this thing is a target (i.e. something potentially targeted by this card
        EntityGestureData CreateGestureData(Vector2 position);
    }
}
