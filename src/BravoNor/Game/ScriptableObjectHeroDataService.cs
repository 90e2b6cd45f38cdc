/*
 * Loads hero configs by id from the Heroes/ resource folder and caches each converted HeroConfig.
 * It also loads the list of all hero ids from a HeroList asset in the same folder on first
 * request. Both cached results are kept for the lifetime of the service instance.
 */
using static BravoNor.Application.AppContext;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Progression;
using System;
using System.Collections.Generic;

namespace BravoNor.Game
{
	public class ScriptableObjectHeroDataService : HeroDataService
	{
        public const string HERO_DATA_PATH = "Heroes/";

        [Inject(AppRootBindingNames.ResourceLoader)]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        List<string> AllHeroIds;

		readonly Dictionary<string, HeroConfig> HeroConfigDictionary = new Dictionary<string, HeroConfig>();
	
		public HeroConfig GetHero(string heroId)
		{
		    // On a cache miss the asset is loaded and converted once. A missing asset throws
		    // MissingHeroDataException and caches nothing, so a later call tries again.
		    if (!HeroConfigDictionary.ContainsKey(heroId))
		    {
		        string heroPath = HERO_DATA_PATH + heroId;
                HeroDataConverter converter = ResourceInstantiator.LoadResource<HeroAsset, HeroDataConverter>(heroPath);

                if (converter == null)
                {
                    throw new MissingHeroDataException(heroId);
                }

                HeroConfigDictionary[heroId] = converter.ToHeroConfig();
		    }


		    return HeroConfigDictionary[heroId];
        }

        public List<string> GetAllHeroIds()
		{
		    // The list is loaded on the first call, and the same list instance is returned
		    // afterwards. A caller that modifies it therefore modifies the cache.
		    if (AllHeroIds == null)
            {
                string resourcePath = ScriptableObjectHeroDataService.HERO_DATA_PATH + "HeroList";
                ResourceListDataConverter converter = ResourceInstantiator.LoadResource<ResourceListAsset, ResourceListDataConverter>(resourcePath);
            
                if (converter == null)
                {
                    throw new MissingHeroDataException(resourcePath);
                }

                AllHeroIds = converter.ToResourceList();
            }

            return AllHeroIds;
		}
	}
}
