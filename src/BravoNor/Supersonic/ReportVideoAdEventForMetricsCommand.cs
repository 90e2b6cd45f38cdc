/*
 * Sends one ad event, read from the injected payload, to two metrics reporters in turn. The
 * UI-behavior reporter gets only the event name, after a debug log line. The video-ad reporter
 * gets the placement name and the event name. The payload is the argument of the signal that
 * triggered the command, so the event name is whatever that signal's Dispatch overload built.
 */
using BravoNor.Application;
using BravoNor.CopernicusEvents;
using BravoNor.Engine;
using strange.extensions.command.api;

namespace BravoNor.Supersonic
{
	public class ReportVideoAdEventForMetricsCommand : HeroesCommand
	
	{
		
		[Inject]
		public IEa2UIBehaviorEventReporter Ea2UIBehaviorEventReporter { private get; set; }
		[Inject]
		public IEa2VideoAdMetricsReporter Ea2VideoAdMetricsReporter { private get; set; }
		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }
		
		[Inject]
		public AdEventPayload AdEventPayload { private get; set; }

		public override void Execute()
		{
			SendCopernicusMetrics();
			SendEa2Metrics();
		}

		private void SendCopernicusMetrics()
		{
			ChannelLogger.LogDebug("METRICS", "Reporting Copernicus UI Behavior Event For Metrics: " + AdEventPayload.EventName);
			Ea2UIBehaviorEventReporter.ReportEvent(AdEventPayload.EventName);
		}

		private void SendEa2Metrics()
		{
			// A payload without a placement reports a null placement name instead of failing on
			// the lookup.
			string placement = AdEventPayload.Placement == null ? null : AdEventPayload.Placement.getPlacementName();
			Ea2VideoAdMetricsReporter.ReportEvent(placement, AdEventPayload.EventName);
		}
	}
}
