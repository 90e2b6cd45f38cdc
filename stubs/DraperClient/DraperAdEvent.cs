// Stands in for the ad client's event types (PopCap.DraperClient.DraperBase): what happened to an
// ad, for which placement, and how long after it was requested.
using System;

namespace PopCap.DraperClient.DraperBase
{
	public enum DraperAdEventType
	{
		AVAILABLE,
		NOT_AVAILABLE,
		LOAD_FAILED,
		SHOWN,
		SHOW_FAILED,
		CLICKED,
		DISMISSED
	}

	public class DraperAdEvent
	{
		public DraperAdEvent(DraperAdEventType eventType, string placement, string adId, TimeSpan timeSinceRequested)
		{
			EventType = eventType;
			Placement = placement;
			AdId = adId;
			TimeSinceRequested = timeSinceRequested;
		}

		public DraperAdEventType EventType { get; private set; }
		public string Placement { get; private set; }
		public string AdId { get; private set; }
		public TimeSpan TimeSinceRequested { get; private set; }
	}
}
