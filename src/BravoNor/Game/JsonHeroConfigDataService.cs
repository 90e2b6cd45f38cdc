/*
 * Reads HeroConfig JSON by hero id from DataAssets/Heroes/.
 */
namespace BravoNor.Game {

	using BravoNor.Core.Data;

	public class JsonHeroConfigDataService : JsonDataService<HeroConfig> {

		protected override string GetRelativePath() {
			return "DataAssets/Heroes/";
		}
	}
}
