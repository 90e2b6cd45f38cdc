/*
 * Builds the in-game section of the debug menu: time-scale actions, toggles for showing the
 * opponent's hand, faster ability animations and AI choice, then either PvE cheats or one PvP
 * action depending on the match type. Most entries are placed under a path built from
 * GAME_MENU_PATH_FORMAT; the PvP entry is not. Entry callbacks act on injected services at click
 * time: they change Time.timeScale, write DebugConfig flags, dispatch signals, or edit a player's
 * deck entity through EntityModel and DeckModifier. Picking a next card also records it in the
 * sorter's recently used list, which the picker entries read when the menu is next built.
 */
using BravoNor.Cheats;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;
using BravoNor.Game;
using strange.extensions.injector.api;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class GameDebugEntrySetBuilder : DebugEntrySetBuilder
    {
        /// <summary>
        /// Example: "Time/2x" becomes " Game/Time/2x"; the leading space is part of every game
        /// path.
        /// </summary>
        private const string GAME_MENU_PATH_FORMAT = " Game/{0}";

        /// <summary>
        /// Kept for the life of this instance, so the toggle is rebuilt in the last state the
        /// listener stored.
        /// </summary>
        private bool IsShowingOpponentCards = false;

        [Inject]
        public MatchType MatchType { private get; set; }

        [Inject]
        public CardEntityFactory CardEntityFactory { private get; set; }

        [Inject]
        public DeckModifier DeckModifier { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public EntityModel EntityModel { private get; set; }

        [Inject]
        public ScriptedPlayInitializer ScriptedPlayInitializer { private get; set; }

        [Inject]
        public TurnCountGetter TurnCountGetter { private get; set; }

        [Inject]
        public GameStateUtils GameStateUtils { private get; set; }

        [Inject]
        public ValidatorFactory ValidatorFactory { private get; set; }

        [Inject]
        public ShowCardsInOpponentHandSignal ShowCardsInOpponentHandSignal { private get; set; }

        [Inject]
        public IInjector Injector { private get; set; }

        [Inject]
        public HorribleFailureService HorribleFailureService { private get; set; }

        [Inject]
        public DebugConfig DebugConfig { private get; set; }

        [Inject]
        public InstanceManager Instances { private get; set; }

        [Inject]
        public ConcedForPlayerSignal ConcedForPlayerSignal { private get; set; }

        [Inject]
        public ConcedeForOpponentSignal ConcedForOpponentSignal {private get; set; }

        [Inject]
        public PickNextCardDebugEntrySetSorter PickNextCardDebugEntrySetSorter { private get; set; }

        private string BuildGameMenuPath(string subPath)
        {
            return string.Format(GAME_MENU_PATH_FORMAT, subPath);
        }

        public void AddEntries(DebugMenuEntrySet entrySet)
        {
            AddTimeEntries(entrySet);
            AddShowOpponentCardsEntry(entrySet);
            AddAnimationTimingEntries(entrySet);
            AddAiCheats(entrySet);

            // Deck, card, super block and win/lose cheats exist only outside PvP; in PvP only the
            // horrible-failure action is added.
            if(!MatchType.IsPvp())
            {
                AddPvECheats(entrySet);
            } else
            {
                AddPvPCheats(entrySet);
            }
        }

        private void AddTimeEntries(DebugMenuEntrySet entrySet)
        {
            entrySet.AddActionEntry(BuildGameMenuPath("Time/0.5x"), () => UpdateTime(0.5f));
            entrySet.AddActionEntry(BuildGameMenuPath("Time/1x"), () => UpdateTime(1.0f));
            entrySet.AddActionEntry(BuildGameMenuPath("Time/2x"), () => UpdateTime(2.0f));
            entrySet.AddActionEntry(BuildGameMenuPath("Time/3x"), () => UpdateTime(3.0f));
            // Reset sets the same 1.0 scale as the 1x entry.
            entrySet.AddActionEntry(BuildGameMenuPath("Time/Reset"), () => UpdateTime(1.0f));
        }

        private void UpdateTime(float time)
        {
            // Time.timeScale is Unity's global scale: 0.5 runs scaled game time at half speed, 3
            // at triple.
            Time.timeScale = time;
        }

        private void AddShowOpponentCardsEntry(DebugMenuEntrySet entrySet)
        {
            entrySet.AddToggleEntry(BuildGameMenuPath("Show Opponent Hand"), IsShowingOpponentCards, ShowOpponentHandListener);
        }

        private void ShowOpponentHandListener(bool show)
        {
            IsShowingOpponentCards = show;
            ShowCardsInOpponentHandSignal.Dispatch(show);
        }

        private void AddAnimationTimingEntries(DebugMenuEntrySet entrySet)
        {
            // Toggles read DebugConfig when the menu is built and write the flag back on each
            // change.
            entrySet.AddToggleEntry(BuildGameMenuPath("Faster Ability Animations"), DebugConfig.UseFasterAbilityAnimations, (value) => DebugConfig.UseFasterAbilityAnimations = value );
        }

        private void AddAiCheats(DebugMenuEntrySet entrySet)
        {
            entrySet.AddToggleEntry(BuildGameMenuPath("Use Speedy Dumb AI"), DebugConfig.UseSpeedyDumbAI, (arg) => DebugConfig.UseSpeedyDumbAI = arg);
            entrySet.AddToggleEntry(BuildGameMenuPath("Use Slow Brilliant AI"), DebugConfig.UseSlowBrilliantAI, (arg) => DebugConfig.UseSlowBrilliantAI = arg);
        }

        private void AddPvECheats(DebugMenuEntrySet entrySet)
        {
            AddSuperblockCheatEntry(entrySet);
            AddPickNextCardEntries(entrySet);
            AddDeckEntries(entrySet);
            AddWinLoseEntries(entrySet);
        }

        private void AddSuperblockCheatEntry(DebugMenuEntrySet entrySet)
        {
            var superBlockCheatNodeCreator = new SuperBlockCheatNodeCreator();
            // The creator is constructed here, not by the injector, so its [Inject] properties
            // must be filled explicitly before its entries are created.
            Injector.Inject(superBlockCheatNodeCreator);
            
            entrySet.AddEntry(BuildGameMenuPath("SuperBlock/Always Block"), superBlockCheatNodeCreator.CreateAlwaysBlockCheatEntry());
            entrySet.AddEntry(BuildGameMenuPath("SuperBlock/Disabled"), superBlockCheatNodeCreator.CreateDisableBlockCheatEntry());
            entrySet.AddEntry(BuildGameMenuPath("SuperBlock/Reset To Normal"), superBlockCheatNodeCreator.CreateResetBlockCheatEntry());
            entrySet.AddEntry(BuildGameMenuPath("SuperBlock/Log Super Block Table"), superBlockCheatNodeCreator.CreateOutputBlockTableEntry());
        }

        private void AddPickNextCardEntries(DebugMenuEntrySet entrySet)
        {
            // Each picker passes the chosen card to OnNextCardChosen together with the player it
            // was built for.
            AddPickNextCardEntry(entrySet, BuildGameMenuPath("Pick Next Card"), GameModel.LocalPlayerId, (int cardGuid) =>
            {
                OnNextCardChosen(cardGuid, GameModel.LocalPlayerId);
            });
            AddPickNextCardEntry(entrySet, BuildGameMenuPath("Pick Next Opponent Card"), GameModel.OpponentPlayerId, (int cardGuid) =>
            {
                OnNextCardChosen(cardGuid, GameModel.OpponentPlayerId);
            });
        }

        private void OnNextCardChosen(int cardGuid, int playerId)
        {
            var playerEntity = EntityModel.GetEntityById(playerId);
            var playerFaction = playerEntity.GetFaction();
            // The pick is recorded first, so it shows among the recent cards when the menu is
            // rebuilt, then the card goes into the deck.
            PickNextCardDebugEntrySetSorter.AddMostRecentlyUsedNextCardPick(cardGuid, playerId, playerFaction);
            AddCardToDeckListener(cardGuid, playerId);
        }

        private void AddCardToDeckListener(int cardGuid, int playerId)
        {
            var player = EntityModel.GetEntityById(playerId);
            var deck = GetDeckForPlayer(player);
            var cardPool = deck.GetComponent<OrderedCardPool>();
            // A new card entity is created for the guid, tied to the player and placed at the
            // deck's Top position.
            var cardEntity = CardEntityFactory.CreateCardEntity(cardGuid);
            PlayerUtils.AssociateCardsWithPlayer(player, new[] { cardEntity });
            DeckModifier.AddCardAt(cardEntity, cardPool, DeckPosition.Top);

            // If the forced-play validator allows any play for the new card, the first one is
            // scripted for the next turn at that play's target position, using the current turn
            // count; with no valid play the card just stays in the deck.
            var forceToPlayValidator = ValidatorFactory.CreateForceToPlayCardValidator();
            PoolableList<Play> playsForCard = GameStateUtils.GetValidPlaysForCard(playerId, cardEntity.Id, forceToPlayValidator);
            if (playsForCard != null && playsForCard.Count > 0)
            {
                ScriptedPlayInitializer.AddScriptedPlayCardForNextTurn(cardGuid, playsForCard[0].OrderInTargetLocation, TurnCountGetter.GetTurnCount(), false);
            }
        }

        private void AddPickNextCardEntry(DebugMenuEntrySet entrySet, string path, int playerId, Action<int> callbackAction)
        {
            // A player id of -1 gets no entry and no entity lookup.
            if(playerId == -1)
            {
                return;
            }

            var playerEntity = EntityModel.GetEntityById(playerId);
            var playerFaction = playerEntity.GetFaction();
            // The picker node starts with that player's recently used cards for their faction,
            // supplied by the sorter.
            var recentlyUsedCards = PickNextCardDebugEntrySetSorter.GetMostRecentCardNameAndGuidPairs(playerId, playerFaction);
            var pickCardDebugEntryNode = new PickCardDebugEntryNode(recentlyUsedCards);
            pickCardDebugEntryNode.PickedCardSignal.AddListener(callbackAction);
            entrySet.AddEntry(path, pickCardDebugEntryNode);
        }

        private void AddDeckEntries(DebugMenuEntrySet entrySet)
        {
            entrySet.AddActionEntry(BuildGameMenuPath("Zero My Deck"), () => RemoveCardsFromDeck(GameModel.LocalPlayerId));
            entrySet.AddActionEntry(BuildGameMenuPath("Zero Their Deck"), () => RemoveCardsFromDeck(GameModel.OpponentPlayerId));
        }

        private void RemoveCardsFromDeck(int playerId)
        {
            var playerEntity = EntityModel.GetEntityById(playerId);
            var deck = GetDeckForPlayer(playerEntity);
            var cardPool = deck.GetComponent<OrderedCardPool>();
            // Iterates a copy, so the loop is not disturbed by whatever RemoveCard does to the
            // live list; entries with EntityId -1 have no card to remove.
            var entries = new List<CardPoolEntry>(cardPool.Entries);
            foreach (var entry in entries)
            {
                if (entry.EntityId == -1)
                {
                    continue;
                }

                DeckModifier.RemoveCard(entry.EntityId, deck.Id);
            }
            // Whatever entries remain are then removed one by one and handed back to the instance
            // manager, leaving the pool empty.
            while(cardPool.Entries.Count > 0)
            {
                var entry = cardPool.Entries[0];
                cardPool.Entries.RemoveAt(0);
                Instances.Return(entry);
            }
        }

        private Entity GetDeckForPlayer(Entity player)
        {
            var deckAssociation = player.GetComponent<DeckAssociation>();
            // Returns null for a player with no DeckAssociation component.
            return deckAssociation == null ? null : EntityModel.GetEntityById(deckAssociation.DeckEntityId);
        }

        private void AddWinLoseEntries(DebugMenuEntrySet entrySet)
        {
            // Winning is done by conceding for the opponent and losing by conceding for the
            // player; the extra leading spaces in the labels are part of the paths.
            entrySet.AddActionEntry(BuildGameMenuPath("  WinGame"), ConcedForOpponentSignal.Dispatch);
            entrySet.AddActionEntry(BuildGameMenuPath(" LoseGame"), ConcedForPlayerSignal.Dispatch);
        }

        private void AddPvPCheats(DebugMenuEntrySet entrySet)
        {
            // This path does not go through BuildGameMenuPath, so the entry sits outside the game
            // menu.
            entrySet.AddActionEntry("PVP/Send Horrible Failure", SendHorribleFailure );
        }

        private void SendHorribleFailure()
        {
            // Builds a horrible-failure play attributed to the local player and processes it
            // immediately.
            var play = new Play()
            {
                PlayerId = GameModel.LocalPlayerId,
                Type = PlayType.HorribleFailure,
            };
            HorribleFailureService.Process(play);
        }
    }
}
