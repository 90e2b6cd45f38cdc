/*
 * Provides the fixed table of transition styles between screens. MapTransitions builds a list in
 * which each entry names an outgoing screen, an incoming screen and the transition view type to
 * play between them. All three are plain strings passed to TransitionConfig. Nothing here checks
 * them against any real screen or view type.
 */
using System.Collections.Generic;

namespace BravoNor.Common
{
    /// <summary>
    /// Has only static members and keeps no state between calls.
    /// </summary>
    public class ScreenTransitionConfigFactory
    {
        /// <summary>
        /// Returns a new list on every call, so a caller that edits its list does not change what
        /// later callers get. Moves between PlantProgression and ZombieProgression, and from either
        /// one to DeckEditor, use FadeToBlackWithLoader. Going from either of them back to
        /// LandingScreen uses FadeToBlack.
        /// </summary>
        public static List<TransitionConfig> MapTransitions()
        {
            // Entries into Game use VersusScreen when leaving PlantProgression, ZombieProgression,
            // DailyBattle, PvpModeSelect, ProgressionNarrative or ChallengeHoldingTank. Every
            // other listed source, Game itself included, uses FadeToBlackWithLoader. Entries into
            // LandingScreen use FadeToBlack, except from CollectionScreen, which uses
            // FadeToBlackWithLoader. Every entry into ChallengeHoldingTank uses FadeToBlack.
            // PersistentStore to PackPreviewScreen is the only entry that uses NetworkSpinner.
            // Pairs missing from the table, such as LandingScreen to Game, have no entry at all.
            List<TransitionConfig> transitionConfigs = new List<TransitionConfig>
            {   
                MapTransition("Background", "Game", "FadeToBlackWithLoader"),
                MapTransition("Background", "LandingScreen", "FadeToBlack"),
                MapTransition("Background", "HeroRewardChoiceScreen", "FadeToBlackWithLoader"),

                MapTransition("PrologueNarrative", "Game", "FadeToBlackWithLoader"),

                MapTransition("NetworkRequestSpinner", "Game", "FadeToBlackWithLoader"),
                MapTransition("NetworkRequestSpinner", "LandingScreen", "FadeToBlack"),

                MapTransition("LandingScreen", "PlantProgression", "FadeToBlackWithLoader"),
                MapTransition("LandingScreen", "ZombieProgression", "FadeToBlackWithLoader"),
                MapTransition("LandingScreen", "DailyBattle", "FadeToBlackWithLoader"),
                MapTransition("LandingScreen", "PvpFactionSelect", "FadeToBlack"),
                MapTransition("LandingScreen", "CollectionScreen", "FadeToBlackWithLoader"),
                MapTransition("LandingScreen", "ZombieHqUnlockNarrative", "FadeToBlack"),

                MapTransition("PlantProgression", "LandingScreen", "FadeToBlack"),
                MapTransition("PlantProgression", "ZombieProgression", "FadeToBlackWithLoader"),
                MapTransition("PlantProgression", "Game", "VersusScreen"),
                MapTransition("PlantProgression", "DeckEditor", "FadeToBlackWithLoader"),
                MapTransition("PlantProgression", "ProgressionNarrative", "FadeToBlack"),

                MapTransition("ZombieProgression", "LandingScreen", "FadeToBlack"),
                MapTransition("ZombieProgression", "PlantProgression", "FadeToBlackWithLoader"),
                MapTransition("ZombieProgression", "Game", "VersusScreen"),
                MapTransition("ZombieProgression", "DeckEditor", "FadeToBlackWithLoader"),
                MapTransition("ZombieProgression", "ProgressionNarrative", "FadeToBlack"),

                MapTransition("DailyBattle", "LandingScreen", "FadeToBlack"),
                MapTransition("DailyBattle", "Game", "VersusScreen"),
                MapTransition("DailyBattle", "DeckEditor", "FadeToBlackWithLoader"),
                MapTransition("DailyBattle", "ProgressionNarrative", "FadeToBlack"),

                MapTransition("SelectHeroForNewDeck","DeckEditor", "FadeToBlackWithLoader" ),

                MapTransition("PvpFactionSelect", "LandingScreen", "FadeToBlack"),
                MapTransition("PvpModeSelect", "LandingScreen", "FadeToBlack"),
                MapTransition("PvpModeSelect", "Game", "VersusScreen"),
                MapTransition("LandingScreen", "PvpModeSelect", "FadeToBlack"),            
                MapTransition("DeckSelectorScreen", "DeckEditor", "FadeToBlackWithLoader"),

                MapTransition("CollectionScreen", "LandingScreen", "FadeToBlackWithLoader"),
                
                MapTransition("DeckEditor", "PvpModeSelect", "FadeToBlack"),
                MapTransition("DeckEditor", "DeckSelectorScreen", "FadeToBlack"),
                MapTransition("DeckEditor", "Game", "FadeToBlackWithLoader"),
                MapTransition("DeckEditor", "PlantProgression", "FadeToBlackWithLoader"),
                MapTransition("DeckEditor", "ZombieProgression", "FadeToBlackWithLoader"),

                MapTransition("Game", "Game", "FadeToBlackWithLoader"),
                MapTransition("Game", "PostGameHoldingTank", "FadeToBlack"),
                MapTransition("Game", "LandingScreen", "FadeToBlack"),
                MapTransition("Game", "PvpModeSelect", "FadeToBlack"),

                MapTransition("PostGameHoldingTank", "PvpModeSelect", "FadeToBlackWithLoader"),
                MapTransition("PostGameHoldingTank", "PlantProgression", "FadeToBlackWithLoader"),
                MapTransition("PostGameHoldingTank", "ZombieProgression", "FadeToBlackWithLoader"),
                MapTransition("PostGameHoldingTank", "LandingScreen", "FadeToBlack"),
                MapTransition("PostGameHoldingTank", "Game", "FadeToBlackWithLoader"),
                MapTransition("PostGameHoldingTank", "HeroRewardChoiceScreen", "FadeToBlackWithLoader"),

                MapTransition("HeroRewardChoiceScreen", "HeroRewardSelectedNarrativeScreen", "FadeToBlack"),
                MapTransition("HeroRewardSelectedNarrativeScreen", "PlantProgression", "FadeToBlackWithLoader"),
                MapTransition("HeroRewardSelectedNarrativeScreen", "ZombieProgression", "FadeToBlackWithLoader"),
                MapTransition("HeroRewardSelectedNarrativeScreen", "LandingScreen", "FadeToBlack"),
                MapTransition("HeroRewardSelectedNarrativeScreen", "PvpModeSelect", "FadeToBlack"),
                MapTransition("HeroRewardSelectedNarrativeScreen", "PackOpeningScreen", "FadeToBlack"),
                
                MapTransition("ProgressionNarrative", "Game", "VersusScreen"),
                MapTransition("ProgressionNarrative", "PlantProgression", "FadeToBlackWithLoader"),
                MapTransition("ProgressionNarrative", "ZombieProgression", "FadeToBlackWithLoader"),
                MapTransition("ProgressionNarrative", "QuestRollupScreen", "FadeToBlack"),
                
                MapTransition("GameOverRewards", "ProgressionNarrative", "FadeToBlack"),

                MapTransition("LandingScreen", "PlantHqUnlockNarrative", "FadeToBlack"),
                MapTransition("PlantHqUnlockNarrative", "LandingScreen", "FadeToBlack"),

                MapTransition("ZombieHqUnlockNarrative", "ZombieProgression", "FadeToBlackWithLoader"),

                MapTransition("SingleCardRewardScreen", "Game", "FadeToBlackWithLoader"),
                MapTransition("CardRewardChoiceScreen", "Game", "FadeToBlackWithLoader"),
                MapTransition("GameOverPackRewards", "PackOpeningScreen", "FadeToBlackWithLoader"),

                MapTransition("PersistentStore", "PackOpeningScreen", "FadeToBlackWithLoader"),
                MapTransition("PackOpeningScreen", "PersistentStore", "FadeToBlackWithLoader"),
                MapTransition("PackOpeningScreen", "DeckEditor", "FadeToBlackWithLoader"),
                MapTransition("PackOpeningScreen", "PostGameNextGameScreen", "FadeToBlack"),
                MapTransition("PackOpeningScreen", "HeroRewardSelectedNarrativeScreen", "FadeToBlack"),

                MapTransition("LandingScreen", "ChallengeHoldingTank", "FadeToBlack"),
                MapTransition("PlantProgression", "ChallengeHoldingTank", "FadeToBlack"),
                MapTransition("ZombieProgression", "ChallengeHoldingTank", "FadeToBlack"),
                MapTransition("PvpFactionSelect", "ChallengeHoldingTank", "FadeToBlack"),
                MapTransition("PvpModeSelect", "ChallengeHoldingTank", "FadeToBlack"),
                MapTransition("CollectionScreen", "ChallengeHoldingTank", "FadeToBlack"),
                MapTransition("DeckEditor", "ChallengeHoldingTank", "FadeToBlack"),
                MapTransition("Game", "ChallengeHoldingTank", "FadeToBlack"),
                MapTransition("PersistentStore", "ChallengeHoldingTank", "FadeToBlack"),
                MapTransition("OutOfCurrencyStore", "ChallengeHoldingTank", "FadeToBlack"),
                MapTransition("ChallengeHoldingTank", "Game", "VersusScreen"),
                MapTransition("ChallengeHoldingTank", "LandingScreen", "FadeToBlack"),

                MapTransition("PersistentStore", "PackPreviewScreen", "NetworkSpinner")
            };
        
            // Entries keep the order written above, and one source can appear in several separate
            // groups; LandingScreen, for example, appears at the top and again beside
            // PvpModeSelect and the HQ narratives. PostGameHoldingTank leads to six screens and
            // HeroRewardChoiceScreen only to HeroRewardSelectedNarrativeScreen, which leads to
            // five. PersistentStore and PackOpeningScreen lead to each other with
            // FadeToBlackWithLoader.
            return transitionConfigs;
        }

        /// <summary>
        /// Wraps the constructor so each table row reads as from, to, view type, in that argument
        /// order.
        /// </summary>
        private static TransitionConfig MapTransition( string current, string next, string viewType )
        {
            // Arguments are passed through unchanged, including null or empty strings.
            return new TransitionConfig( current, next, viewType );
        }
    }
}
