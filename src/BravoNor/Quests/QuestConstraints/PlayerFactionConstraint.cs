/*
 * Quest constraint on the faction of the player's selected hero. ToComparer takes the player
 * selection data from the injected GameConfig, along with the hero data service.
 * HeroFactionComparer then resolves the selected hero's config by id and compares its faction; the
 * effect passed to Matches is not examined.
 */
using System;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Game;
using strange.extensions.injector.api;

namespace BravoNor.Quests.QuestConstraints
{
    [Serializable]
    public class PlayerFactionContraintData : QuestConstraintData, GameStateConstraintData
    {
        public FactionType Faction { get; set; }

        public string GetName()
        {
            return "Player's Faction";
        }

        public EffectComparer ToComparer(IInjectionBinder binder)
        {
            return new HeroFactionComparer( Faction,
                                            binder.GetInstance<GameConfig>().PlayerSelectionData,
                                            binder.GetInstance<HeroDataService>() );
        }
    }

    public class HeroFactionComparer : EffectComparer
    {
        private readonly FactionType Faction;
        private readonly PlayerSelectionData PlayerSelectionData;
        private readonly HeroDataService HeroDataService;

        public HeroFactionComparer(FactionType faction,
                                   PlayerSelectionData playerSelectionData,
                                   HeroDataService heroDataService)
        {
            Faction = faction;
            PlayerSelectionData = playerSelectionData;
            HeroDataService = heroDataService;
        }

        /// <summary>
        /// The hero is looked up on every call, even when Faction is All and the result is
        /// always true.
        /// </summary>
        public bool Matches( Effect effect )
        {
            // When Faction is All, the || short-circuits before hero.Faction is read, so only a
            // specific faction uses the looked-up hero. For example, All always passes, while a
            // specific faction passes only if the hero's faction equals it.
            HeroConfig hero = HeroDataService.GetHero( PlayerSelectionData.HeroId );

            // If the expected value is neutral, ignore the check and simply return true
            return Faction == FactionType.All || hero.Faction == Faction;
        }
    }
}
