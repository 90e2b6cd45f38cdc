using BravoNor.Application;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Starts dragging the pressed card of the hand from the press position and tells the board
    /// that a drag has begun.
    /// </summary>
    public class StartCardDragCommand : HeroesCommand
    {
        [Inject]
        public int CardEntityId { private get; set; }

        [Inject]
        public Vector3 PressPosition { private get; set; }

        [Inject]
        public DragModel DragModel { private get; set; }

        [Inject]
        public StartCardDragSignal StartCardDragSignal { private get; set; }

        public override void Execute()
        {
            DragModel.CardEntityId = CardEntityId;
            DragModel.DragPosition = PressPosition;
            DragModel.InHand = true;
            StartCardDragSignal.Dispatch();
        }
    }
}
