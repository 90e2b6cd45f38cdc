/*
 * Serializable, Inspector-edited setup for a test game: deck assets, heroes, board, lane layout
 * and player parameters for each faction. The getters expand deck assets into flat card id lists
 * with one id per copy. When no asset is set, they fall back to fixed board and hero names. Both
 * factions start from the same CreatePlayerConfig defaults, differing only in faction, and can
 * then be edited apart in the Inspector.
 */
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using System;
using System.Collections.Generic;
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.Game
{
	[Serializable]
	public class TestGameConfigData
	{
        [Header("Cards")]
		public DeckAsset PlantDeckAsset;

		public DeckAsset ZombieDeckAsset;

		[Header("New Node/Player Config")]
		public NodeComponent Node;

		[Header("Old Node/Player Config")]
		public FactionType PlayingAsFaction;

		public UnityEngine.Object Board;

		public HeroAsset PlantHero;

		public HeroAsset ZombieHero;

		public CardEntryGroup PlantDeckSimple  = new CardEntryGroup();

		public CardEntryGroup ZombieDeckSimple = new CardEntryGroup();

		/// <summary>
		/// Default layout of five lanes in order: one highground, three grass and one water.
		/// </summary>
		public List<LaneType> Lanes = new List<Engine.Components.LaneType>()
		{
			Engine.Components.LaneType.Highground,
			Engine.Components.LaneType.Grass,
			Engine.Components.LaneType.Grass,
			Engine.Components.LaneType.Grass,
			Engine.Components.LaneType.Water
		};

		public bool EnvronmentsCancelOut;

        /// <summary>
        /// Field initializers run for each new instance, so every instance gets its own
        /// PlayerParameters objects.
        /// </summary>
        public PlayerParameters PlantParameters = CreatePlayerConfig(Engine.FactionType.Plants);

        public PlayerParameters ZombieParameters = CreatePlayerConfig(Engine.FactionType.Zombies);

        public virtual List<Int32> GetPlantCardIds()
        {
            return GetFactionCards(this.PlantDeckAsset);
        }

        public virtual List<Int32> GetPlantSuperpowerOverrideCardIds()
        {
            return GetFactionSuperpowerCards(this.PlantDeckAsset);
        }

        public virtual List<Int32> GetZombieCardIds()
        {
            return GetFactionCards(this.ZombieDeckAsset);
        }

        public virtual List<Int32> GetZombieSuperpowerOverrideCardIds()
        {
            return GetFactionSuperpowerCards(this.ZombieDeckAsset);
        }

        /// <summary>
        /// When Board is set, both board getters return the same name; only the fallbacks differ by
        /// faction.
        /// </summary>
        public virtual string GetPlantBoardName()
        {
            if (this.Board != null)
            {
                return this.Board.name;
            }
            return "Lawn_Plants";
        }

        public virtual string GetZombieBoardName()
        {
            if (this.Board != null)
            {
                return this.Board.name;
            }
            return "Lawn_Zombies";
        }
                
        /// <summary>
        /// When no hero asset is set, each hero getter returns a fixed name for its faction.
        /// </summary>
        public virtual string GetPlantHeroName()
        {
            if (this.PlantHero != null)
            {
                return this.PlantHero.name;
            }
            return "Penelopea";
        }

        public virtual string GetZombieHeroName()
        {
            if (this.ZombieHero != null)
            {
                return this.ZombieHero.name;
            }
            return "Gargantuar";
        }

        /// <summary>
        /// A null deck asset yields an empty list, not null. Each entry adds its CardGuid NumCopies
        /// times. For example, entries with 3 and 1 copies give four ids, three of them the first
        /// guid. Entries with zero or negative copies add nothing.
        /// </summary>
        private List<Int32> GetFactionCards(DeckAsset deckAsset)
        {
            List<Int32> cardIds = new List<Int32>();
            if (null != deckAsset)
            {
                foreach (CardEntry entry in deckAsset.Cards.CardEntries)
                {
                    for (int i = 0; i < entry.NumCopies; ++i)
                    {
                        cardIds.Add(entry.CardGuid);
                    }
                }
            }

            return cardIds;
        }

        /// <summary>
        /// Same expansion as GetFactionCards, but over the deck's SuperpowerOverrides group.
        /// </summary>
        private List<Int32> GetFactionSuperpowerCards(DeckAsset deckAsset)
        {
            List<Int32> cardIds = new List<Int32>();
            if (null != deckAsset)
            {
                foreach (CardEntry entry in deckAsset.SuperpowerOverrides.CardEntries)
                {
                    for (int i = 0; i < entry.NumCopies; ++i)
                    {
                        cardIds.Add(entry.CardGuid);
                    }
                }
            }

            return cardIds;
        }

        /// <summary>
        /// Static because field initializers cannot call instance members. Every player starts with
        /// 25 health, 1 sun, a hand limit of 8, 4 opening cards from the deck and 1 from the
        /// superpower pool, and draws 1 card per turn.
        /// </summary>
        private static PlayerParameters CreatePlayerConfig(FactionType faction)
        {
            PlayerParameters config = new PlayerParameters
            {
                Faction = faction,
                InitialCardsToDrawFromDeck = 4,
                InitialCardsToDrawFromSuperpowerPool = 1,
                InitialSunCount = 1,
                MinimumDeckSize = 0,
                NumCardsToDrawPerTurn = 1,
                ShuffleDeckAtStartOfGame = true,
                ShuffleSuperpowerPoolAtStartOfGame = true,
                MaxHandSize = 8,
                InitialHealth = 25,
                SuperBlockTable = new SuperBlockTable(),
                BlockMeterMax = 100,
                SuperBlockHealthThreshold = Int32.MaxValue
            };

            return config;
        }
    }
}
