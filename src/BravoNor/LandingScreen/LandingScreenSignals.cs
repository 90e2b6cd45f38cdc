/*
 * Declares parameterless signal types for the landing screen. Each is told apart only by its type,
 * and dispatching one carries no data.
 */
using strange.extensions.signal.impl;

namespace BravoNor.LandingScreen
{
	public class ShowLandingScreenSignal : Signal
	{

	}

	public class LoadAssetsAndShowLandingScreenSignal : Signal
	{

	}

    public class LandingScreenStartSignal : Signal
    {

    }

    public class ShowArenaAsLockedSignal : Signal
    {
    }

    public class ShowArenaAsUnlockedSignal : Signal
    {
    }
}
