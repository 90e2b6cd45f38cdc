/*
 * Plain data classes describing a quest and its events. Each event subclass sets its own EventId
 * in its constructor and reports its goal through GetGoal, which the base class leaves at 0.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BravoNor.Engine;

namespace BravoNor.Quests
{
	public class QuestEventConfig
	{
		[UsedImplicitly]
		public string QuestId;
		[UsedImplicitly]
		public string EventId;

		/// <summary>
		/// Zero unless a subclass supplies a count to reach.
		/// </summary>
		public virtual int GetGoal()
		{
			return 0;
		}

		public virtual bool CouldBeCompletedInCombat()
		{
			return true;
		}
	}

	public class CraftSpecificCardQuestEventConfig: QuestEventConfig
	{
		[UsedImplicitly]
		public int Count;
		[UsedImplicitly]
		public int CardId;
		[UsedImplicitly]
		public CraftTransactionType TransactionType;

		public CraftSpecificCardQuestEventConfig() : base()
		{
			EventId = "ConstructSpecificCards";
		}

		public override int GetGoal()
		{
			return Count;
		}
	}

	public class FeatureUnlockQuestEventConfig : QuestEventConfig
	{
		public const string FEATURE_UNLOCK_EVENT_ID = "FeatureUnlock";
		[UsedImplicitly]
		public int GamesPlayedToFulfill;

		public FeatureUnlockQuestEventConfig()
		{
			EventId = FEATURE_UNLOCK_EVENT_ID;
		}

		public override int GetGoal()
		{
			return GamesPlayedToFulfill;
		}
	}

	[ExcludeFromCodeCoverage]
	public class QuestConfig
	{
		public string QuestId;
		public string Title;
		public string Description;
		public FactionType RelevantFactions;
		public List<int> RewardTiers = new List<int>();
		/// <summary>
		/// Readonly fixes only the list reference; callers still add events to it, as
		/// QuestDefinition.ToQuestConfig does.
		/// </summary>
		public readonly List<QuestEventConfig> QuestEvents = new List<QuestEventConfig>();
	}

	public class ReachPvPRankQuestEventConfig : QuestEventConfig
	{
		[UsedImplicitly]
		public int Rank;

		public ReachPvPRankQuestEventConfig()
		{
			EventId = "ReachRank";
		}

		/// <summary>
		/// The goal is reaching the rank once, so it is 1 whatever Rank holds.
		/// </summary>
		public override int GetGoal()
		{
			return 1;
		}
	}
}
