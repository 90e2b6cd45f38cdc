/*
 * Drives card dragging in the local hand: selection from the drag position, dragging out and back,
 * and stopping.
 */
namespace BravoNor.Game
{
	public interface HandController
	{
		void SetView(LocalHandViewComponent view);

		void SetSelectedCardFromDragPosition();

		void UpdateSelectedCardFromDragPosition();

		void DragCardOutOfHand();

		void StopDraggingCard();

		void UpdateDraggedCardPosition();

		void DragCardBackIntoHand();
	}
}
