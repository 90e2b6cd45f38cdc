/*
 * Logs a registration-progress telemetry event. If the injected state's status is in the allowed
 * list, Execute builds the ordered parameters and sends them as one custom event with a fixed id
 * and name. Statuses outside the list log nothing.
 */
using System;
using System.Linq;
using strange.extensions.command.impl;

namespace IxlaRia
{
	public class EAProgressiveRegistrationTelemetryCommand : Command
	{
		private const String CHALLENGE_EVENT_ID = "80086";
		private const String CHALLENGE_EVENT_NAME = "EA Progressive Registration";

		/// <summary>
		/// IsValidState checks membership in this array. Any status missing from it makes Execute
		/// return without logging.
		/// </summary>
		private static readonly RegistrationStatus[] ValidStates =
		{
			RegistrationStatus.None,
			RegistrationStatus.PopUpSeen,
			RegistrationStatus.EmailEntered,
			RegistrationStatus.CodeVerified,
			RegistrationStatus.ProfileCompleted,
			RegistrationStatus.Canceled,
			RegistrationStatus.Error,
		};

		[Inject]
		public RegistrationState RegistrationState { get; set; }

		[Inject]
		public NimbleTracking NimbleTracking { get; set; }

		public override void Execute()
		{
			if (IsValidState())
			{
				var progressionState = IxlaRiaUtilities.GetDescription(RegistrationState.Status);

				// The array order fixes the parameter slots. In NimbleTrackingWrapper the source
				// becomes keyValue01, the lowercased status keyValue02, and the level progression
				// keyValue05. A null entry becomes an empty string.
				var parameters = NimbleTracking.BuildNimbleParameterData(new[]
				{
					RegistrationState.RegistrationSource,
					progressionState.ToLower(),
					RegistrationState.StatusCode,
					RegistrationState.Email,
					RegistrationState.LevelProgression
				});

				NimbleTracking.LogCustomEvent(CHALLENGE_EVENT_ID, CHALLENGE_EVENT_NAME, parameters);
			}
		}

		private bool IsValidState()
		{
			return ValidStates.Contains(RegistrationState.Status);
		}
	}
}
