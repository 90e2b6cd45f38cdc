/*
 * Signals that start an automated game with a request, and show or hide performance metrics for a
 * run type.
 */
using BravoNor.AutomationServer;
using strange.extensions.signal.impl;

namespace BravoNor.Cheats
{
#pragma warning disable 659
	public class PlayAutomatedGameSignal : Signal<AutomationStartGameRequest> { }

	public class ShowPerformanceMetricsSignal : Signal<PerformanceRunType> { }

	public class HidePerformanceMetricsSignal : Signal { }
#pragma warning restore 659
}
