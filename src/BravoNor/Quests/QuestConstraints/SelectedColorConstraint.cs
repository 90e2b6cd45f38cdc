/*
 * Quest constraint that passes when the player's selected hero has at least one of a list of card
 * colors. The list goes to HeroColorComparer, which folds it into one flag value once, in its
 * constructor. Each Matches call then fetches the selected hero's config and tests its colors
 * against that value, ignoring the effect.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.Game;
using BravoNor.Progression;
using strange.extensions.injector.api;

namespace BravoNor.Quests.QuestConstraints
{
    [Serializable]
    public class SelectedColorConstraintData : QuestConstraintData, GameStateConstraintData
    {
        /// <summary>
        /// Starts with an empty list, so ToComparer has a list to pass even when no colors were
        /// set.
        /// </summary>
        public SelectedColorConstraintData()
        {
            Colors = new List<CardColor>();
        }

        public List<CardColor> Colors { get; set; }

        public string GetName()
        {
            return "Player's Color (multiple values are or'd)";
        }

        public EffectComparer ToComparer(IInjectionBinder binder)
        {
            return new HeroColorComparer( Colors,
                                          binder.GetInstance<GameConfig>().PlayerSelectionData,
                                          binder.GetInstance<HeroDataService>() );
        }
    }

    public class HeroColorComparer : EffectComparer
    {
        /// <summary>
        /// Bitwise OR of all chosen colors. With two colors chosen it holds both bits; with none it
        /// keeps its default of zero.
        /// </summary>
        private readonly CardColor CombinedColor;
        private readonly Engine.Dtos.PlayerSelectionData PlayerSelectionData;
        private readonly HeroDataService HeroDataService;

        public HeroColorComparer(IEnumerable<CardColor> colors,
                                 Engine.Dtos.PlayerSelectionData playerSelectionData,
                                 HeroDataService heroDataService)
        {
            PlayerSelectionData = playerSelectionData;
            HeroDataService = heroDataService;
            
            // We're going to iterate over the colors we care about
            // and add them all them into a single color to check against
            foreach ( var color in colors )
            {
                CombinedColor = CombinedColor | color;
            }
        }

        public bool Matches( Effect effect )
        {
            HeroConfig hero = HeroDataService.GetHero( PlayerSelectionData.HeroId );

            // Do an & check to see if any of the matched colors are in the hero's card color
            if( ( hero.Colors & CombinedColor ) == 0 )
            {
                // No shared bit means none of the chosen colors is on the hero. With an empty
                // color list, every hero ends up here.
                return false;
            }

            return true;
        }
    }
}
