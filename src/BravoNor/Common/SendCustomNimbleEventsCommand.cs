/*
 * Reads the value assigned to "ab_test_id" across all campaign resources. It then logs that value
 * through LogCustomEvent with "3406", the variable name and one keyType01/keyValue01 parameter
 * pair.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Swrve;

namespace BravoNor.Common
{
	public class SendCustomNimbleEventsCommand : TimedCommand
	{
		[Inject]
		public IHeroesSwrveClient HeroesSwrveClient { private get; set; }

		[Inject]
		public NimbleTelemetry NimbleTelemetry { private get; set; }
		
		protected override void OnExecute()
		{
			const string customSwrveVariable = "ab_test_id";
			var assignedABTestIdString = HeroesSwrveClient.GetAssignedValueForAllCampaignResources(customSwrveVariable);

			var parameters = new Dictionary<string, string>();
			parameters["keyType01"] = "15";
			parameters["keyValue01"] = assignedABTestIdString;

			NimbleTelemetry.LogCustomEvent("3406", customSwrveVariable, parameters);
		}
	}
}
