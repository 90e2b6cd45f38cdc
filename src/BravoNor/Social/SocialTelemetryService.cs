/*
 * Routes string-named telemetry events to two injected trackers. The event type holds a category
 * and an action separated by an underscore. UIBehavior events start or complete tracking on
 * UIBehaviorProgressTracker, after their string parameters are turned into enums. User events pass
 * one named value to CopernicusSocialUserTracker. Both trackers must be injected before
 * ProcessTelemetryEvent is called.
 */
namespace BravoNor.Social {
	using System;
	using System.Collections.Generic;
	using BravoNor.CopernicusEvents;

	public class SocialTelemetryService {
		const string TYPE_OF_UIBEHAVIOR_EVENT = "UIBehavior";

		const string UIBEHAVIOR_START_EVENT = "Start";
		const string UIBEHAVIOR_COMPLETE_EVENT = "Complete";

		const string TELEMETRY_UIBEHAVIOR_ENTRY_SOURCE = "EntrySource";
		const string TELEMETRY_UIBEHAVIOR_TYPE = "Type";
		const string TELEMETRY_UIBEHAVIOR_SUBTYPE = "Subtype";

		const string TYPE_USER_EVENT = "User";

		const string TELEMETRY_USER_FBID = "FBID";
		const string TELEMETRY_USER_FB_FRIENDS = "FBFriends";
		const string TELEMETRY_USER_INGAME_FRIENDS = "InGameFriends";

		const char UNDERSCORE_DELIMITER = '_';

		[Inject]
		public UIBehaviorProgressTracker UIBehaviorProgressTracker { private get; set; }
		[Inject]
		public CopernicusSocialUserTracker CopernicusSocialUserTracker { private get; set; }

		/// <summary>
		/// The category is found with Contains, and UIBehavior is tested first. The action is the
		/// text after the first underscore: "UIBehavior_Start" splits into ["UIBehavior", "Start"]
		/// and routes "Start". An event type that matches a category needs at least one underscore,
		/// or eventTypeArray[1] throws. Event types that match neither category are ignored.
		/// </summary>
		public void ProcessTelemetryEvent(string eventType, Dictionary<string, string> eventParams)
		{
			string[] eventTypeArray = eventType.Split(UNDERSCORE_DELIMITER);

			if (eventType.Contains(SocialTelemetryService.TYPE_OF_UIBEHAVIOR_EVENT))
			{
				ProcessUIBehaviorTelemetryEvent(eventTypeArray[1], eventParams);
			}
			else if (eventType.Contains(SocialTelemetryService.TYPE_USER_EVENT))
			{
				ProcessUserTelemetryEvent(eventTypeArray[1], eventParams);
			}
		}

		void ProcessUIBehaviorTelemetryEvent(string eventType, Dictionary<string, string> eventParams)
		{
			// Actions other than Start and Complete do nothing. Start reads the EntrySource and
			// Type keys and Complete reads Subtype; a missing key makes the Dictionary indexer
			// throw KeyNotFoundException.
			switch(eventType)
			{
				case SocialTelemetryService.UIBEHAVIOR_START_EVENT:
					StartUIBehaviorTracking(eventParams[TELEMETRY_UIBEHAVIOR_ENTRY_SOURCE], eventParams[TELEMETRY_UIBEHAVIOR_TYPE]);
					break;
				case SocialTelemetryService.UIBEHAVIOR_COMPLETE_EVENT:
					CompleteUIBehaviorTracking(eventParams[TELEMETRY_UIBEHAVIOR_SUBTYPE]);
					break;
			}
		}

		void ProcessUserTelemetryEvent(string eventType, Dictionary<string, string> eventParams)
        {
			// Each case forwards its own key name together with the value stored under that same
			// key, so the parameters must contain the key that matches the action.
			switch (eventType)
			{
				case SocialTelemetryService.TELEMETRY_USER_FBID:
					CopernicusSocialUserTracker.AddUserDataAndDispatch(SocialTelemetryService.TELEMETRY_USER_FBID, eventParams[SocialTelemetryService.TELEMETRY_USER_FBID]);
					break;
				case SocialTelemetryService.TELEMETRY_USER_FB_FRIENDS:
					CopernicusSocialUserTracker.AddUserDataAndDispatch(SocialTelemetryService.TELEMETRY_USER_FB_FRIENDS, eventParams[SocialTelemetryService.TELEMETRY_USER_FB_FRIENDS]);
					break;
				case SocialTelemetryService.TELEMETRY_USER_INGAME_FRIENDS:
					CopernicusSocialUserTracker.AddUserDataAndDispatch(SocialTelemetryService.TELEMETRY_USER_INGAME_FRIENDS, eventParams[SocialTelemetryService.TELEMETRY_USER_INGAME_FRIENDS]);
					break;
			}
		}

		void StartUIBehaviorTracking(string entrySource, string type)
		{
			UIBehaviorEntrySource entrySourceEnum = GetUIBehaviorEntrySource(entrySource);
            UIBehaviorType typeEnum = GetUIBehaviorType(type);

            UIBehaviorProgressTracker.StartTracking(entrySourceEnum, typeEnum);
		}

		/// <summary>
		/// The only caller passes just the subtype, so resetTracker stays at its default of true.
		/// </summary>
		void CompleteUIBehaviorTracking(string subtype, bool resetTracker = true)
        {
			UIBehaviorProgressTracker.CompleteEvent(subtype, resetTracker);
		}

		/// <summary>
		/// Unmatched strings map to Unknown here, and to InvalidType in GetUIBehaviorType, instead
		/// of throwing, so StartTracking still receives an enum value.
		/// </summary>
		UIBehaviorEntrySource GetUIBehaviorEntrySource(string entrySource)
		{
			switch (entrySource)
			{
				case "ReturningPlayer":
					return UIBehaviorEntrySource.ReturningPlayer;
				case "Settings":
					return UIBehaviorEntrySource.Settings;
				case "FriendsList":
					return UIBehaviorEntrySource.FriendsList;
				case "GameCenterLogin":
					return UIBehaviorEntrySource.GameCenterLogin;
				default:
					return UIBehaviorEntrySource.Unknown;
			}
		}

		UIBehaviorType GetUIBehaviorType(string type)
		{
			switch (type)
			{
				case "ProfileReconClick":
					return UIBehaviorType.ProfileReconClick;
				case "ProfileReconConfirm":
					return UIBehaviorType.ProfileReconConfirm;
				default:
					return UIBehaviorType.InvalidType;
			}
		}
	}
}
