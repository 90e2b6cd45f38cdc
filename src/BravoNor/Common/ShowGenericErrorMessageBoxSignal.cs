/*
 * Signal whose dispatched parameters describe the error message box to show.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ShowGenericErrorMessageBoxSignal : Signal<GenericErrorMessageBoxParameters>
	{
	}
}
