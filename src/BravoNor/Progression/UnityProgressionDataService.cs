namespace BravoNor.Progression {

	using BravoNor.Core.Data;
	using BravoNor.Core.Services;
	using BravoNor.Game;

	/// <summary>
	/// Reads progression configs shipped under DataAssets/Progressions/, one file per progression name.
	/// </summary>
	public class UnityProgressionDataService : JsonDataService<ProgressionConfig>, ProgressionDataService {

		public ProgressionConfig GetProgressionConfig(string progressionName) {
			return GetData(progressionName);
		}

		protected override string GetRelativePath() {
			return "DataAssets/Progressions/";
		}
	}
}
