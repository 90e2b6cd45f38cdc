/*
 * Parameterless Strange signal whose dispatch lets RefreshAgeCommand finish.
 */
using strange.extensions.signal.impl;

namespace BravoNor.AgeGate
{
	public class BlockingDialogDismissedSignal : Signal
	{
		public BlockingDialogDismissedSignal()
		{
		}
	}
}
