/*
 * Signal whose dispatched parameters describe the yes/no box to show.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ShowGenericYesNoMessageBoxSignal : Signal<GenericYesNoMessageBoxParameters>
	{
	}
}
