/*
 * View whose button handler dispatches the injected ShowPreviousLevelSignal, held under the name
 * CloseSignal.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
	internal class GameWonCloseButtonView : View
	{
		[Inject]
		public ShowPreviousLevelSignal CloseSignal { private get; set; }
		
		public void HandleButtonPressed()
		{
			CloseSignal.Dispatch();
		}
	}
}
