using System;
using System.Collections.Generic;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;

namespace BravoNor.PackOpening
{
    /// <summary>
    /// What the pack opening screen shows: each pack with the rewards it gives, and how each deck
    /// recipe's progress moves with those rewards. OnComplete, when set, replaces the default end
    /// of the screen.
    /// </summary>
    public class PackOpeningScreenConfig
    {
        public List<PackAndRewards> Packs = new List<PackAndRewards>();
        public List<RecipeProgression> RecipeProgressions = new List<RecipeProgression>();
        public bool ShowAsOverlay;
        public bool InFtueMode;
        public Action OnComplete;

        public class PackAndRewards
        {
            public string PackArtAsset;
            public List<PackRewardDisplay> Rewards = new List<PackRewardDisplay>();
        }

        public class PackRewardDisplay
        {
            public enum BannerType
            {
                None,
                New,
                Dupe,
                Rare
            }

            /// <summary>
            /// A card's id, a hero's id or a currency's name, as Type says.
            /// </summary>
            public string AssetId;
            public InventoryType Type;
            public BannerType Banner;
            public RarityValue Rarity;
            public int Quantity;
        }

        public class RecipeProgression
        {
            public string RecipeId;
            public int OriginalProgressionAmount;
            public int FinalProgressionAmount;
            public bool OriginalLockedState;
            public bool FinalLockedState;
            public bool Completed;
            /// <summary>
            /// The card counts the recipe screen shows instead of the player's own during the
            /// first-time flow; null otherwise.
            /// </summary>
            public Dictionary<int, int> FakePlayerInventory;
        }
    }
}
