using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine;

namespace BravoNor.CopernicusEvents
{
    //All of the information necessary to report a Copernicus event, whether it be for PvE or PvP gameplay.
    public class CopernicusCommonGameplayEventData : System.ICloneable
    {
        //These represent the data the client may send up as part of a ProtectedGame event.
        public string HeroUsed;

        public string OpponentHeroId;

        public float? GameTimeSeconds;

        public CopernicusGameplayEndOfGameState? EndOfGameState;

        public int? TurnCount;

        public bool? IsNetworkUp;

        public bool ReportBatteryLevelChange;

        public float? BatteryLevelAtStart;

        public float? BatteryLevelAtEnd;

        public int? TimesHeroPowerUsed;

        public int? RewardChoiceOne;

        public int? RewardChoiceTwo;

        public int? RewardChosen;

        public DeckData PlayerDeckData;

        public DeckData OpponentDeckData;

        public bool? IsPvPMatch;

        public int? EventPointsEarned;

        public int? EventPointsBalanceAfterEvent;

        public int? LifetimeEventPointsEarned;

        public int? CardGuidAwardedForEvent;

        public int? ActiveEventId;

        public int? EventBoostsConsumed;
        
        public bool? DeckRecipe;

        public string DeckRecipeName;

        public int? RecipeCompletion;

        public object Clone ()
        {
            // MemberwiseClone copies value and string fields, and the two DeckData fields are then
            // cloned so the copy never shares deck objects with the live holder.
            var c = this.MemberwiseClone() as CopernicusCommonGameplayEventData;
            c.PlayerDeckData = this.PlayerDeckData == null ? null : this.PlayerDeckData.Clone() as DeckData;
            c.OpponentDeckData = this.OpponentDeckData == null ? null : this.OpponentDeckData.Clone() as DeckData;

            return c;
        }
    }

    /// <summary>
    /// Fields are nullable so a value that was never recorded can be told apart from zero.
    /// </summary>
    public class CopernicusPvpGameplayEventData : System.ICloneable
    {
        //These represent the data the client may send up as part of a PvP ProtectedGame event.
        public string PvpMatchId;

        public int? LifetimePvpGames;

        public float? TimeToMatch;

        public int? NumDuplicatePlays;

        public PvpMode? PvpGameMode;

        public int? StarsEarned;

        public object Clone ()
        {
            // A shallow copy is enough here because every field is a string, a nullable value or
            // an enum.
            var c = this.MemberwiseClone() as CopernicusPvpGameplayEventData;
            
            return c;
        }
    }

    public class CopernicusPveGameplayEventData : System.ICloneable
    {
        // Elo Change
        public int? PreviousPlayerElo;

        public int? NewPlayerElo;

        public int? PlayerEloChange;

        // Dungeon Progression Data
        public string ProgressionId;

        public string NodeId;

        public int? NodeIndex;

        public int? TimesBlocked;

        // Gem Rewards
        public int? GemsEarned;

        public int? CurrentGemBalance;

        public string PlayerDeckId;

        public object Clone ()
        {
            var c = this.MemberwiseClone() as CopernicusPveGameplayEventData;

            return c;
        }
    }

    //All of the data necessary to track metrics for a game, unique to the current in-progress game.  Wrapping these in one container
    //allows them to be easily retrieved and dispatched with the appropriate Copernicus event.
    public class CopernicusGameplayEventDataHolder
    {
        /// <summary>
        /// Holds the per-game metric data. It must be reset between games so no values carry over
        /// from one match into the next report.
        /// </summary>
        public CopernicusGameplayEventDataHolder ()
        {
            InitializeTrackingData();
        }

        public virtual void ClearAllTrackingData()
        {
            InitializeTrackingData();
        }

        /// <summary>
        /// Clearing also resets the sent flag to false, so the flag has to be set after the clear
        /// or it would be lost.
        /// </summary>
        public virtual void RecordHasSentData()
        {
            ClearAllTrackingData();
            HasSentEndGameCallForThisSession = true;
        }

        public CopernicusPveGameplayEventData PveGameplayEventData;

        public CopernicusPvpGameplayEventData PvpGameplayEventData;

        public CopernicusCommonGameplayEventData CommonGameplayEventData;

        public string UniqueGameId;

        public GameState? GameState;

        public bool HasSentEndGameCallForThisSession;

        /// <summary>
        /// New instances replace the old ones, so anyone still holding a reference to an old data
        /// object keeps the old values.
        /// </summary>
        private void InitializeTrackingData()
        {
            PveGameplayEventData = new CopernicusPveGameplayEventData();
            PvpGameplayEventData = new CopernicusPvpGameplayEventData();
            CommonGameplayEventData = new CopernicusCommonGameplayEventData();

            UniqueGameId = null;
            GameState = null;
            HasSentEndGameCallForThisSession = false;
        }
    }
}
