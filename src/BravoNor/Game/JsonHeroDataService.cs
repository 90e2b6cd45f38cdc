/*
 * Hero lookup that, on first use, loads every hero named in the "HeroList" asset into a map. After
 * that it serves configs from the map. Missing assets become MissingHeroDataException.
 */
namespace BravoNor.Game {

	using BravoNor.Core.Data;
	using BravoNor.Core.Services;

	using System.Collections.Generic;

	public class JsonHeroDataService : HeroDataService {

		[Inject]
		public JsonHeroConfigDataService HeroConfigService { private get; set; }

		[Inject]
		public JsonHeroListDataService HeroListService { private get; set; }

		private List<string> HeroIdList;
		private bool IsInit;
		private readonly Dictionary<string, HeroConfig> HeroConfigMap = new Dictionary<string, HeroConfig>();

		public void LoadHeroConfigs() {
			// Set before the loop because GetAllHeroIds and GetHero both call LoadHeroConfigs
			// while IsInit is false. Setting it first stops that recursion.
			IsInit = true;
			List<string> heroList = GetAllHeroIds();
			for (int i = 0; i < heroList.Count; i++) {
				string heroId = heroList[i];
				GetHero(heroId);
			}
		}

		public HeroConfig GetHero(string heroId) {
			if (!IsInit) {
				LoadHeroConfigs();
			}

			// Ids outside the hero list still load on demand and are added to the map.
			if (HeroConfigMap.ContainsKey(heroId)) {
				return HeroConfigMap[heroId];
			}

			try {
				var config = HeroConfigService.GetData(heroId);
				HeroConfigMap.Add(heroId, config);
				return config;
			} catch(MissingJsonException) {
				throw new MissingHeroDataException(heroId);
			}
		}

		public List<string> GetAllHeroIds() {
			if (!IsInit) {
				LoadHeroConfigs();
			}

			try {
				// The list is fetched once and kept in HeroIdList for later calls.
				return HeroIdList = HeroIdList ?? HeroListService.GetData("HeroList");
			} catch(MissingJsonException) {
				throw new MissingHeroDataException("HeroList");
			}
		}
	}
}
