/*
 * Strange signal with no payload; listeners learn only that it fired.
 */
namespace BravoNor 
{
	public class ShowPreviousLevelSignal : strange.extensions.signal.impl.Signal
	{
		public ShowPreviousLevelSignal(){}
	}
}
