/*
 * A signal with no arguments, sent when the first full-screen animation starts.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	public class FullScreenStartedSignal : Signal
    {
		public FullScreenStartedSignal()
        {

        }
	}
}
