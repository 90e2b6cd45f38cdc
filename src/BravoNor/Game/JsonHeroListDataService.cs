/*
 * Reads a JSON list of hero ids from DataAssets/Heroes/.
 */
namespace BravoNor.Game {

	using System.Collections.Generic;

	public class JsonHeroListDataService : JsonDataService<List<string>> {

		protected override string GetRelativePath() {
			return "DataAssets/Heroes/";
		}
	}
}
