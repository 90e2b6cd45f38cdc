/*
 * Plain data classes that describe one level node and carry no behaviour of their own. NodeConfig
 * holds the node's identity, design status, game events, rule flags and Elo settings, and points
 * to nested configs for the player, the opponent, the board, the text before and after the game,
 * and how the node is represented. BoardConfig in turn holds a list of LaneEntry objects, each
 * pairing a lane type with a list of integer card entries. The list fields are created together
 * with their owner, so they start empty, not null; every other reference field starts as null
 * until it is assigned.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Utilities;

namespace BravoNor.Core.Data
{
    /// <summary>
    /// LaneEntry is the only class in this file marked Serializable. Its Cards list is created with
    /// the entry, so a new entry holds an empty list, not null.
    /// </summary>
    [System.Serializable]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class LaneEntry
    {
        public LaneType LaneType;

        /// <summary>
        /// UsedImplicitly tells JetBrains analyzers to treat the member as used even when no code
        /// refers to it directly, so it is not reported as unused.
        /// </summary>
        [UsedImplicitly]
        public List<int> Cards = new List<int>();
    }

    /// <summary>
    /// The lane and ability lists are readonly, so they are filled in place.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class BoardConfig
    {
        [UsedImplicitly] public string PlantsBoardName;
        [UsedImplicitly] public string ZombiesBoardName;
        [UsedImplicitly] public bool CancelEnvironmentsOnPlay;
        [UsedImplicitly] public readonly List<LaneEntry> LaneEntries = new List<LaneEntry>();
        [UsedImplicitly] public readonly List<int> BoardAbilities = new List<int>();
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class PlayerConfig
    {
        public PlayerParameters Parameters;

        public HeroSelectionMode HeroSelection;
        
        public string HeroId;

        public string DeckId;

        public float SuperblockMultiplier;

    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class PreGameConfig
    {
        public string Name;

        public string Description;

        public string Narrative;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class PostGameConfig
    {
        public string RewardPackId;

        /// <summary>
        /// Both RewardPackId and the list RewardPackIds are kept as separate fields.
        /// </summary>
        public string Narrative;

        public List<string> RewardPackIds = new List<string>();
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class RepresentationConfig
    {
        public NodeRepresentationType Type;
        public string Id;
        public int Guid;
    }


    /// <summary>
    /// Settings for one level node. GameEvents can hold any GameEventConfig subclass. The nested
    /// configs may be null unless they are set.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class NodeConfig
    {
        public string Id;

        public string Name;

        public DesignStatus Status;

        /// <summary>
        /// Because the list is readonly and created at construction, GameEvents is never null on a
        /// new node; events are added to this same list, not assigned as a new one.
        /// </summary>
        public readonly List<GameEventConfig> GameEvents = new List<GameEventConfig>();

        public bool MustPlayAllPlayableCards;

        public bool DisableSurprisePhase;

        public bool DelayHeroIntros;

        public bool HideSurpriseVisual;

        public bool DisableDynamicDifficulty;

        /// <summary>
        /// A float that multiplies Elo gain.
        /// </summary>
        public float EloGainMultiplier;

        /// <summary>
        /// OpponentElo is a plain int, so it reads as zero on a node where it was never set.
        /// </summary>
        public int OpponentElo;

        public bool EnableReadySetPlant;
        
        public bool SkipHeroSelect;

        public PlayerConfig OpponentConfig;

        public PlayerConfig PlayerConfig;

        public BoardConfig BoardConfig;
        
        public PreGameConfig PreGameConfig;
        
        public PostGameConfig PostGameConfig;

        public RepresentationConfig RepresentationConfig;
    }
}
