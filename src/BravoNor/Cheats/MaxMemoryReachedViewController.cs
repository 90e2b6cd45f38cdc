/*
 * Connects the show and hide signals to a single overlay view. Nothing reacts until StartListening
 * is called. The view is created on the first signal. A hide before any show creates the view, but
 * Hide does nothing because it is not showing.
 */
using BravoNor.Engine.Utilities;
using BravoNor.Utilities;

namespace BravoNor.Cheats
{
	public class MaxMemoryReachedViewController
	{
		[Inject] public TheMemoryIsTooDamnHighSignal ShowSignal { private get; set; }
		[Inject] public HideTheMemoryIsTooDamnHighOverlaySignal HideSignal { private get; set; }
		[Inject] public DebugCanvasProvider DebugCanvasProvider { private get; set; }
		[Inject] public IRoutineRunner RoutineRunner { private get; set; }

		private MaxMemoryReachedView View;

		public void StartListening()
		{
			ShowSignal.AddListener(ShowView);
			HideSignal.AddListener(HideView);
		}

		private void ShowView()
		{
			var view = GetView();
			view.Show();
		}

		private void HideView()
		{
			var view = GetView();
			view.Hide();
		}

		private MaxMemoryReachedView GetView()
		{
			if (View == null)
			{
				View = new MaxMemoryReachedView(DebugCanvasProvider, RoutineRunner);
			}
			return View;
		}
	}
}
