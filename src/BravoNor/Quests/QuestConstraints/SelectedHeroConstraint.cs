/*
 * Quest constraint that passes only for one hero. ToComparer reads the hero id from the stored
 * HeroEntry and captures the player selection data from the injected GameConfig; HeroIdComparer's
 * Matches ignores the effect and compares that id with the selected hero id.
 */
using System;
using BravoNor.Engine;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.Game;
using BravoNor.Progression;
using strange.extensions.injector.api;

namespace BravoNor.Quests.QuestConstraints
{
    [Serializable]
    public class SelectedHeroConstraintData : QuestConstraintData, GameStateConstraintData
    {
        public HeroEntry Hero { get; set; }

        public string GetName()
        {
            return "Player's Hero";
        }

        public EffectComparer ToComparer( IInjectionBinder binder )
        {
            // Hero must be set before this runs. Its HeroId is copied out as a string here, so
            // later changes to Hero do not reach a comparer that is already built.
            return new HeroIdComparer( Hero.HeroId,
                                       binder.GetInstance<GameConfig>().PlayerSelectionData );
        }
    }

    public class HeroIdComparer : EffectComparer
    {
        private readonly string HeroId;
        private readonly Engine.Dtos.PlayerSelectionData PlayerSelectionData;

        public HeroIdComparer(string heroId,
                              Engine.Dtos.PlayerSelectionData playerSelectionData)
        {
            HeroId = heroId;
            PlayerSelectionData = playerSelectionData;
        }

        public bool Matches( Effect effect )
        {
            return HeroId == PlayerSelectionData.HeroId;
        }
    }
}
