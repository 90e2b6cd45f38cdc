using BravoNor.Core.Data;

namespace BravoNor.Core.Services
{
	/// <summary>
	/// Finds the config of a progression (a campaign map: its nodes in order) by its name.
	/// </summary>
	public interface ProgressionDataService
	{
		ProgressionConfig GetProgressionConfig(string progressionName);
	}
}
