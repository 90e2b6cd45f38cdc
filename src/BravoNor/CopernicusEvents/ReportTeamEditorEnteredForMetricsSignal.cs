/*
 * A StrangeIoC signal that passes one TeamEditorData argument to each listener per dispatch.
 */
using BravoNor.Core;
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class ReportTeamEditorEnteredForMetricsSignal : Signal<TeamEditorData>
    {

	}
}
