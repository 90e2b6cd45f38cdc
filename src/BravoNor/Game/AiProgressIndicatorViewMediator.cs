/*
 * Connects the AI progress indicator view to ShowAiProgressIndicatorSignal. While the mediator is
 * registered, each dispatch shows or hides the view's thought bubble. The listener is removed in
 * OnRemove, so the signal stops calling into the view after it is removed.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	public class AiProgressIndicatorViewMediator : Mediator
	{
	    [Inject] public AiProgressIndicatorView View { private get; set; }
	    [Inject] public ShowAiProgressIndicatorSignal ShowAiProgressIndicatorSignal { private get; set; }

		public override void OnRegister()
		{
			ShowAiProgressIndicatorSignal.AddListener(HandleSetProgressVisible);
		}

		public override void OnRemove()
		{
			ShowAiProgressIndicatorSignal.RemoveListener(HandleSetProgressVisible);
		}

		private void HandleProgressUpdated(float newProgress)
		{
			View.SetFillPercentage(newProgress);

		}
		
		private void HandleSetProgressVisible(bool visible)
		{
			View.SetVisibility(visible);
		}
	}

	public class ShowAiProgressIndicatorSignal : Signal<bool> {}
}
