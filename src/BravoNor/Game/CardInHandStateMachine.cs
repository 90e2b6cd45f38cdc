/*
 * Wraps a generic state machine with three drag states and four drag events. Initialize binds each
 * state/event pair to a HandController handler and sets the start state, so it must run before
 * Event is used.
 */
using BravoNor.Utilities;

namespace BravoNor.Game
{
	public class CardInHandStateMachine
	{
		private readonly GenericStateMachine<DragState, DragEvent> CardInHandDragStateMachine;

		public enum DragState
		{
			WaitingForInput,
			DraggingInHand,
			DraggingOnBoard
		}

		public enum DragEvent
		{
			OnDragStarted,
			OnDragOverHand,
			OnDragOverPlayfield,
			OnDragReleased
		}

		/// <summary>
		/// The default constructor creates its own machine. The second constructor lets a caller
		/// supply one.
		/// </summary>
		public CardInHandStateMachine() : this(new GenericStateMachine<DragState, DragEvent>())
		{
		}

		public CardInHandStateMachine(GenericStateMachine<DragState, DragEvent> cardInHandDragStateMachine)
		{
			CardInHandDragStateMachine = cardInHandDragStateMachine;
		}

		public void Event(DragEvent dragEvent)
		{
			CardInHandDragStateMachine.Event(dragEvent);
		}

		public void Initialize(HandController handController)
		{
			// Starting a drag from WaitingForInput moves to DraggingInHand. From there, over-hand
			// updates the selection, playfield moves to DraggingOnBoard, and release returns to
			// WaitingForInput. Handlers registered without a target state are given no new state.
			CardInHandDragStateMachine.AddEventHandler(DragState.WaitingForInput, DragEvent.OnDragStarted, DragState.DraggingInHand, handController.SetSelectedCardFromDragPosition);
			CardInHandDragStateMachine.AddEventHandler(DragState.DraggingInHand, DragEvent.OnDragOverHand, handController.UpdateSelectedCardFromDragPosition);
			CardInHandDragStateMachine.AddEventHandler(DragState.DraggingInHand, DragEvent.OnDragOverPlayfield, DragState.DraggingOnBoard, handController.DragCardOutOfHand);
			CardInHandDragStateMachine.AddEventHandler(DragState.DraggingInHand, DragEvent.OnDragReleased, DragState.WaitingForInput, handController.StopDraggingCard);

			// On the board, over-playfield moves the card, over-hand returns to DraggingInHand,
			// and release returns to WaitingForInput through the same StopDraggingCard handler.
			CardInHandDragStateMachine.AddEventHandler(DragState.DraggingOnBoard, DragEvent.OnDragOverPlayfield, handController.UpdateDraggedCardPosition);
			CardInHandDragStateMachine.AddEventHandler(DragState.DraggingOnBoard, DragEvent.OnDragOverHand, DragState.DraggingInHand, handController.DragCardBackIntoHand);
			CardInHandDragStateMachine.AddEventHandler(DragState.DraggingOnBoard, DragEvent.OnDragReleased, DragState.WaitingForInput, handController.StopDraggingCard);

			// The start state is set after all handlers are registered.
			CardInHandDragStateMachine.CurrentState = DragState.WaitingForInput;
		}
	}
}
