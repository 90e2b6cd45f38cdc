/*
 * Turns one finished match's CopernicusCommonGameplayEventData into a flat Hashtable of named
 * columns. The constructor stores the event data, the hero service and the bundle info provider.
 * BuildPayload then adds the fixed stat columns, the computed battery change and the loaded asset
 * version, and finally the numbered card columns for the player and the AI. GetCardIds is a lazy
 * iterator that both card helpers share, and it reads the hero service only when a deck has no
 * superpower overrides. Each BuildPayload call fills a new Hashtable, so calling it again never
 * adds to an earlier payload.
 */
using System.Collections;
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Multiplayer.Config;

namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// Builds the flat Hashtable for a finished match, with one column per stat and numbered card
    /// columns for each deck.
    /// </summary>
    public class CommonGameplayTrackerPayloadBuilder
    {
        /// <summary>
        /// These strings are the payload keys, so renaming one changes the column that receives
        /// that value.
        /// </summary>
        public const string HERO_USED_COLUMN_NAME = "HeroUsed";
        public const string GAME_TIME_COLUMN_NAME = "GameTime";
        public const string END_OF_GAME_STATE_COLUMN_NAME = "EndOfGameState";
        public const string END_OF_GAME_STATE_STRING_COLUMN_NAME = "EndOfGameStateString";
        public const string TURN_COUNT_COLUMN_NAME = "NumberOfRounds";
        public const string IS_NETWORK_UP_COLUMN_NAME = "NetworkUp";
        public const string BATTERY_PERCENT_CHANGE_COLUMN_NAME = "BatteryPercentChange";
        public const string ASSET_VERSION_COLUMN_NAME = "AssetVersion";
        /// <summary>
        /// The {0} placeholder takes the card's 1-based position, so a format with no placeholder
        /// would give every card the same key and make Hashtable.Add throw.
        /// </summary>
        public const string PLAYER_CARD_COLUMN_NAME_FORMAT = "PlayerCard{0}";
        public const string AI_CARD_COLUMN_NAME_FORMAT = "AICard{0}";
        public const string EVENT_ID_COLUMN_NAME = "EventID";
        public const string EVENT_POINT_BOOSTS_USED_COLUMN_NAME = "EPBoostUsed";
        public const string EVENT_POINTS_EARNED_COLUMN_NAME = "EPEarned";
        public const string EVENT_POINTS_BALANCE_COLUMN_NAME = "EPBalance";
        public const string LIFETIME_EVENT_POINTS = "LifetimeEP";
        public const string REWARD_EARNED_COLUMN_NAME = "EventRewardEarned";
        public const string DECK_RECIPE = "DeckRecipe";
        public const string DECK_RECIPE_NAME = "RecipeName";
        public const string DECK_RECIPE_COMPLETION_NAME = "RecipeCompletion";

        /// <summary>
        /// These are set only in the constructor and are read on every BuildPayload call.
        /// </summary>
        private readonly CopernicusCommonGameplayEventData CommonGameplayEventData;
        private readonly HeroDataService HeroDataService;
        private readonly AssetBundleInfoProvider AssetBundleInfoProvider;

        public CommonGameplayTrackerPayloadBuilder(CopernicusCommonGameplayEventData commonGameplayEventData, HeroDataService heroDataService, AssetBundleInfoProvider assetBundleInfoProvider)
        {
            CommonGameplayEventData = commonGameplayEventData;
            HeroDataService = heroDataService;
            AssetBundleInfoProvider = assetBundleInfoProvider;
        }

        /// <summary>
        /// Hashtable.Add throws on a duplicate key. Card columns use numbered names, so they cannot
        /// collide with the fixed columns.
        /// </summary>
        public Hashtable BuildPayload()
        {
            var payload = new Hashtable();
            
            payload.Add(HERO_USED_COLUMN_NAME, CommonGameplayEventData.HeroUsed);
            payload.Add(GAME_TIME_COLUMN_NAME, CommonGameplayEventData.GameTimeSeconds);
            // The state is stored twice, once as the raw value and once as its ToString text under
            // a separate column.
            payload.Add(END_OF_GAME_STATE_COLUMN_NAME, CommonGameplayEventData.EndOfGameState);
            payload.Add(END_OF_GAME_STATE_STRING_COLUMN_NAME, CommonGameplayEventData.EndOfGameState.ToString());
            payload.Add(TURN_COUNT_COLUMN_NAME, CommonGameplayEventData.TurnCount);
            payload.Add(IS_NETWORK_UP_COLUMN_NAME, CommonGameplayEventData.IsNetworkUp);
            // This value may be null, and the null is stored under its column like any other
            // value.
            payload.Add(BATTERY_PERCENT_CHANGE_COLUMN_NAME, GetBatteryLevelChange());
            // The asset version comes from the provider when the payload is built, not from the
            // event data.
            payload.Add(ASSET_VERSION_COLUMN_NAME, AssetBundleInfoProvider.GetLoadedVersion());
            payload.Add(EVENT_ID_COLUMN_NAME, CommonGameplayEventData.ActiveEventId);
            payload.Add(EVENT_POINT_BOOSTS_USED_COLUMN_NAME, CommonGameplayEventData.EventBoostsConsumed);
            payload.Add(EVENT_POINTS_EARNED_COLUMN_NAME, CommonGameplayEventData.EventPointsEarned);
            payload.Add(EVENT_POINTS_BALANCE_COLUMN_NAME, CommonGameplayEventData.EventPointsBalanceAfterEvent);
            payload.Add(LIFETIME_EVENT_POINTS, CommonGameplayEventData.LifetimeEventPointsEarned);
            payload.Add(REWARD_EARNED_COLUMN_NAME, CommonGameplayEventData.CardGuidAwardedForEvent);
            payload.Add(DECK_RECIPE, CommonGameplayEventData.DeckRecipe);
            payload.Add(DECK_RECIPE_NAME, CommonGameplayEventData.DeckRecipeName);
            payload.Add(DECK_RECIPE_COMPLETION_NAME, CommonGameplayEventData.RecipeCompletion);

            // The card columns are added last, after all the fixed columns, and the player columns
            // come before the AI columns.
            AddPlayerCardIds(payload);
            AddAICardIds(payload);

            return payload;
        }

        /// <summary>
        /// The change is end minus start, for example 0.80 - 0.95 = -0.15. It is null when
        /// reporting is off or when either reading is missing.
        /// </summary>
        private float? GetBatteryLevelChange()
        {
            float? batteryLevelChange;
            if (CommonGameplayEventData.ReportBatteryLevelChange)
            {
                float? batteryLevelAtEnd = CommonGameplayEventData.BatteryLevelAtEnd;
                float? batteryLevelAtStart = CommonGameplayEventData.BatteryLevelAtStart;
                // GetValueOrDefault is reached only after both readings pass the null check, so a
                // missing reading can never count as 0. For example, an end of 0.80 with no start
                // gives null, not 0.80.
                batteryLevelChange = ((batteryLevelAtEnd != null) && (batteryLevelAtStart != null)) ? (batteryLevelAtEnd.GetValueOrDefault() - batteryLevelAtStart.GetValueOrDefault()) : (float?)null;
            }
            else
            {
                batteryLevelChange = null;
            }

            return batteryLevelChange;
        }

        /// <summary>
        /// Columns are numbered from 1: PlayerCard1, PlayerCard2, and so on. The count varies with
        /// the deck and superpowers.
        /// </summary>
        private void AddPlayerCardIds(Hashtable payload)
        {
            // Copying into a List runs the iterator once, so Count and the indexer below do not
            // enumerate it again. A main deck of 3 cards plus 2 superpowers gives PlayerCard1 to
            // PlayerCard5.
            var playerCardIds = new List<int>(GetCardIds(CommonGameplayEventData.PlayerDeckData, CommonGameplayEventData.HeroUsed));
            for (int i = 0; i < playerCardIds.Count; i++)
            {
                // For i = 0 this gives "PlayerCard1".
                string cardIdColumnName = string.Format(PLAYER_CARD_COLUMN_NAME_FORMAT, i + 1);
                payload.Add(cardIdColumnName, playerCardIds[i]);
            }
        }

        private void AddAICardIds(Hashtable payload)
        {
            // The AI side passes the opponent's hero id for the superpower fallback. Its numbering
            // also starts at 1, and the AICard prefix keeps these keys apart from the player's.
            var aiCardIds = new List<int>(GetCardIds(CommonGameplayEventData.OpponentDeckData, CommonGameplayEventData.OpponentHeroId));
            for (int i = 0; i < aiCardIds.Count; i++)
            {
                string cardIdColumnName = string.Format(AI_CARD_COLUMN_NAME_FORMAT, i + 1);
                payload.Add(cardIdColumnName, aiCardIds[i]);
            }
        }

        /// <summary>
        /// Yields the main deck ids, then the superpower ids. Override ids replace the hero's
        /// default superpowers when any exist. A null deck yields nothing.
        /// </summary>
        private IEnumerable<int> GetCardIds(DeckData deckData, string heroId)
        {
            // A null deck yields nothing, so no card columns are added for that side.
            if (deckData != null)
            {
                if (deckData.MainDeckCardIds != null)
                {
                    for (int i = 0; i < deckData.MainDeckCardIds.Count; i++)
                    {
                        yield return deckData.MainDeckCardIds[i];
                    }
                }

                // SuperpowerOverrideCardIds is not null-checked, unlike MainDeckCardIds.
                if (deckData.SuperpowerOverrideCardIds.Count > 0)
                {
                    for (int i = 0; i < deckData.SuperpowerOverrideCardIds.Count; i++)
                    {
                        yield return deckData.SuperpowerOverrideCardIds[i];
                    }
                }
                else
                {
                    // The lookup is skipped when the hero id is null or empty, so that side gets
                    // no fallback superpowers.
                    HeroConfig heroData = string.IsNullOrEmpty(heroId) ? null : HeroDataService.GetHero(heroId);
                    // If the hero service returns null for the id, no superpower ids are yielded.
                    if (heroData != null)
                    {
                        for (int i = 0; i < heroData.SuperpowerCardIds.Count; i++)
                        {
                            yield return heroData.SuperpowerCardIds[i];
                        }
                    }
                }
            }
        }
    }
}
