using BravoNor.Application;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Moves the dragged card's position to where the pointer is; with no drag it does nothing.
    /// </summary>
    public class UpdateCardDragPositionCommand : HeroesCommand
    {
        [Inject]
        public Vector3 DragPosition { private get; set; }

        [Inject]
        public DragModel DragModel { private get; set; }

        public override void Execute()
        {
            if (DragModel.IsDragging())
            {
                DragModel.DragPosition = DragPosition;
            }
        }
    }
}
