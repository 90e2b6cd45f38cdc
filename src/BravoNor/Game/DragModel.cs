/*
 * Holds the state of a card drag, where CardEntityId -1 means no drag: IsDragging is true for any
 * other id, and ClearDragState returns to that idle state.
 */
namespace BravoNor.Game
{
    using UnityEngine;

    public class DragModel
    {
        public Vector3 DragPosition;
        public int CardEntityId = -1;
        public bool InHand;

        public void ClearDragState()
        {
            CardEntityId = -1;
            DragPosition = new Vector3(0f, 0f, 0f);
            InHand = false;
        }
        
        public bool IsDragging()
        {
            return CardEntityId != -1;
        }
    }
}
