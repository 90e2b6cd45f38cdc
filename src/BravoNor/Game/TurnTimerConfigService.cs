/*
 * Loads the TurnTimerConfig entry from the DataAssets/TurnTimers/ folder through the
 * JsonDataService base.
 */
using BravoNor.Core.Data;

namespace BravoNor.Game
{
	public class TurnTimerConfigService : JsonDataService<TurnTimerConfig>
	{
		public virtual TurnTimerConfig GetConfig()
		{
			return GetData("TurnTimerConfig");
		}

		protected override string GetRelativePath()
		{
			return "DataAssets/TurnTimers/";
		}
	}
}
