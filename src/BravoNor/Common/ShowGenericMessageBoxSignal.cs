/*
 * Signal whose dispatched parameters describe the plain message box to show.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ShowGenericMessageBoxSignal : Signal<GenericMessageBoxParameters>
	{
	}
}
