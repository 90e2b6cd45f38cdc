/*
 * Dismisses when any entity is successfully dragged into play. Listening begins at
 * StartWaitingForDismissal and must be ended with StopWaitingForDismissal to remove the handler.
 */
namespace BravoNor.Game
{
	public class PlayNextCardDismisser : GameEventDismisser
	{
		public PlayNextCardDismisser ()
		{
		}

		[Inject]
		public EntityDraggedToPlaySuccessSignal DraggedSignal { private get; set; }

		public override void StartWaitingForDismissal ()
		{
			DraggedSignal.AddListener (HandleEntityDragged);
		}

		void HandleEntityDragged (EntityGestureData gestureData)
		{
			DismissSignal.Dispatch ();
		}

		public override void StopWaitingForDismissal ()
		{
			DraggedSignal.RemoveListener (HandleEntityDragged);
		}
	}
}
