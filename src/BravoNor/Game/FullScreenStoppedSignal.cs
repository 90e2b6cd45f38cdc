/*
 * A signal with no arguments, sent when the last full-screen animation stops.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	public class FullScreenStoppedSignal : Signal
    {
		public FullScreenStoppedSignal()
		{

		}
	}
}
