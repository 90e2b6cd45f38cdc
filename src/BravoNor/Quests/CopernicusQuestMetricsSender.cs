/*
 * Turns quest state changes into metric events. SendQuestMetrics measures elapsed time since the
 * quest started and sends a standard quest event. It also sends a funnel event for quests that
 * QuestDefinitionUtils marks as feature-unlock quests, but only once per funnel number, tracked
 * through FunnelProgressPersister. Unknown quest ids still produce an event, with placeholder
 * text. SendGameCurrencyMetrics sends one currency event per reward kind found. Reported balances
 * are the current inventory value plus the reward.
 */
using JetBrains.Annotations;
using BravoNor.CopernicusEvents;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Inventory;
using BravoNor.Multiplayer.Networking;
using BravoNor.Progression;

namespace BravoNor.Quests
{
	public class CopernicusQuestMetricsSender
	{
		[Inject]
		public QuestDataService QuestDataService { private get; set; }

		[Inject]
		public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }

		[Inject]
		public FeatureUnlockUtils FeatureUnlockUtils { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		[Inject]
		public DateTimeFactory DateTimeFactory { private get; set; }

		[Inject]
		public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

		[Inject]
		public FunnelProgressPersister FunnelProgressPersister { private get; set; }

		[Inject]
		public SendCopernicusQuestEventSignal SendCopernicusQuestEventSignal { private get; set; }

		[Inject]
		public SendCopernicusFuQuestEventSignal SendCopernicusFuQuestEventSignal { private get; set; }

		[Inject]
		public SendCopernicusGameCurrencyEventSignal SendCopernicusGameCurrencyEventSignal { private get; set; }

		/// <summary>
		/// The standard event is sent for every known quest. A feature-unlock quest may also send a
		/// funnel event first.
		/// </summary>
		public virtual void SendQuestMetrics(string questId, [NotNull] ClientQuestData questData, CopernicusQuestEventType eventType)
		{
			var timeToCompletionSeconds = GetTimeToCompletion(questData);

			if (QuestDataService.Exists(questId))
			{
				var questConfig = QuestDataService.GetQuest(questId);
				if (QuestDefinitionUtils.IsFeatureUnlockQuest(questConfig))
				{
					DispatchFunnelQuestEvent(questId, questConfig, timeToCompletionSeconds, eventType);
				}

				DispatchStandardQuestEvent(questId, questConfig, questData, timeToCompletionSeconds, eventType);
			}
			else
			{
				// The warning is logged, and an event is still sent so the metric is not lost.
				ChannelLogger.LogWarning("QUESTS", "Sending metrics for unknown quest: " + questId);
				DispatchUnknownQuestEvent(questId, questData, timeToCompletionSeconds, eventType);
			}
		}

		/// <summary>
		/// Truncates toward zero: a quest started 90.7 seconds ago reports 90.
		/// </summary>
		int GetTimeToCompletion(ClientQuestData questData)
		{
			var now = DateTimeFactory.UtcNow();
			var questStartTime = questData.UtcStartTime;
			return (int) (now - questStartTime).TotalSeconds;
		}

		/// <summary>
		/// Returns early, without persisting or sending, when this funnel number is not past the
		/// last one stored.
		/// </summary>
		void DispatchFunnelQuestEvent(string questId, QuestConfig questConfig, int deltaT, CopernicusQuestEventType eventType)
		{
			var funnelNumber = FeatureUnlockUtils.GetQuestFunnelNumber(questId);
			var funnelPersistence = FunnelProgressPersister.LoadOrCreate();

			// Example: if the stored last event is 3, funnel 2 or 3 is dropped and funnel 4 is
			// sent.
			if (funnelNumber <= funnelPersistence.LastCompletedFunnelEvent)
			{
				return;
			}

			var fuEvent = new CopernicusFuQuestEvent
			{
				QuestID = questId,
				QuestName = questConfig.Title,
				QuestDescription = questConfig.Description,
				FunnelNumber = funnelNumber,
				RewardType = "feature",
				TimeToComplete = deltaT,
				EventType = eventType.ToString()
			};

			// The new funnel number is written before the signal is dispatched, and the time
			// counter restarts at 0 for the next funnel.
			funnelPersistence.LastCompletedFunnelEvent = funnelNumber;
			funnelPersistence.TimeSpentSoFarOnCurrentEvent = 0;
			FunnelProgressPersister.Write(funnelPersistence);

			SendCopernicusFuQuestEventSignal.Dispatch(fuEvent);
		}

		/// <summary>
		/// Known quests take their name and description from the quest config.
		/// </summary>
		void DispatchStandardQuestEvent(string questId, QuestConfig questConfig, ClientQuestData questData, int deltaT, CopernicusQuestEventType eventType)
		{
			var questEvent = CreateCopernicusQuestEvent(questId, deltaT, eventType, questData);

			questEvent.QuestName = questConfig.Title;
			questEvent.QuestDescription = questConfig.Description;

			SendCopernicusQuestEventSignal.Dispatch(questEvent);
		}

		/// <summary>
		/// Unknown quests get the literal "unknown" for name and description.
		/// </summary>
		void DispatchUnknownQuestEvent(string questId, ClientQuestData questData, int deltaT, CopernicusQuestEventType eventType)
		{
			var questEvent = CreateCopernicusQuestEvent(questId, deltaT, eventType, questData);

			questEvent.QuestName = "unknown";
			questEvent.QuestDescription = "unknown";

			SendCopernicusQuestEventSignal.Dispatch(questEvent);
		}

		/// <summary>
		/// Shared by known and unknown quests; RewardType is fixed to "gems" whatever the reward
		/// contains, with all three currency amounts filled in.
		/// </summary>
		static CopernicusQuestEvent CreateCopernicusQuestEvent(string questId, int deltaT, CopernicusQuestEventType eventType, ClientQuestData questData)
		{
			var rewards = QuestRewardUtils.PullQuestRewardFromClientQuestData(questData);

			var questEvent = new CopernicusQuestEvent
			{
				QuestID = questId,
				TimeToComplete = deltaT,
				EventType = eventType.ToString(),
				RewardType = "gems",
				GemRewardGemAmount = rewards.gems,
				SilverRewardAmount = rewards.silver,
				SparkRewardAmount = rewards.sparks
			};
			return questEvent;
		}

		/// <summary>
		/// Each reward kind is checked independently, so one quest can send several currency
		/// events.
		/// </summary>
		public virtual void SendGameCurrencyMetrics([NotNull] ClientQuestData questData)
		{
            var rewards = QuestRewardUtils.PullQuestRewardFromClientQuestData(questData);
            var rewardTypes = QuestRewardUtils.GetRewardTypes(rewards, expectedRewardTypes: 5);
			var localPlayerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
			
			if (rewardTypes.Contains(QuestRewardType.Gems))
			{
				SendMetricsForGemRewards(rewards, localPlayerInventory);
			}
			if (rewardTypes.Contains(QuestRewardType.Silver))
			{
				SendMetricsForSilverAwards(rewards, localPlayerInventory);
			}
			if (rewardTypes.Contains(QuestRewardType.Sparks))
			{
				SendMetricsForSparkRewards(rewards, localPlayerInventory);
			}
			if (rewardTypes.Contains(QuestRewardType.Pack))
			{
				SendMetricsForPackRewards(rewards);
			}
			if (rewardTypes.Contains(QuestRewardType.Card))
			{
				SendMetricsForCardRewards(rewards, localPlayerInventory);
			}
		}

		/// <summary>
		/// The balance fields add the reward to the inventory figures. Example: 100 total gems and
		/// a 25 gem reward report 125. The purchased gem total is reported unchanged.
		/// </summary>
		void SendMetricsForGemRewards(QuestReward rewards, PlayerInventory localPlayerInventory)
		{
			var gemRewardGemAmount = rewards.gems;
			var gemBalanceMessage = new CopernicusGameCurrencyEvent
			{
				Amount = gemRewardGemAmount,
				CurrentBalanceAfterEvent = (localPlayerInventory.GetTotalGems() + gemRewardGemAmount),
				TotalGrindGemsBalanceAfterEvent = (localPlayerInventory.GemsEarned + gemRewardGemAmount),
				TotalPurchasedGemsBalanceAfterEvent = (localPlayerInventory.GemsPurchased),
				Source = CopernicusGameCurrencySource.QuestComplete,
				Type = CopernicusGameCurrencyType.Gem,
                SubType = string.Empty
			};
			SendCopernicusGameCurrencyEventSignal.Dispatch(gemBalanceMessage);
		}

		/// <summary>
		/// Reported balance is the available silver plus the reward.
		/// </summary>
		void SendMetricsForSilverAwards(QuestReward rewards, PlayerInventory localPlayerInventory)
		{
			var silverRewardSilverAmount = rewards.silver;
			var silverBalanceMessage = new CopernicusGameCurrencyEvent
			{
				Amount = silverRewardSilverAmount,
				CurrentBalanceAfterEvent = (localPlayerInventory.GetAvailableSilver() + silverRewardSilverAmount),
				Source = CopernicusGameCurrencySource.QuestComplete,
				Type = CopernicusGameCurrencyType.Silver,
                SubType = string.Empty
			};
			SendCopernicusGameCurrencyEventSignal.Dispatch(silverBalanceMessage);
		}

		/// <summary>
		/// Reported balance is the inventory sparks plus the reward.
		/// </summary>
		void SendMetricsForSparkRewards(QuestReward rewards, PlayerInventory localPlayerInventory)
		{
			var sparkRewardSparkAmount = rewards.sparks;
			var sparkBalanceMessage = new CopernicusGameCurrencyEvent
			{
				Amount = sparkRewardSparkAmount,
				CurrentBalanceAfterEvent = (localPlayerInventory.Sparks + sparkRewardSparkAmount),
				Source = CopernicusGameCurrencySource.QuestComplete,
				Type = CopernicusGameCurrencyType.Sparks,
                SubType = string.Empty
			};
			SendCopernicusGameCurrencyEventSignal.Dispatch(sparkBalanceMessage);
		}

		/// <summary>
		/// Sends one event with Amount 1 for each pack entry, using the entry as SubType.
		/// </summary>
		void SendMetricsForPackRewards(QuestReward rewards)
		{
			for (int i = 0; i < rewards.pack.Count; i++)
			{
				var packReward = new CopernicusGameCurrencyEvent
				{
					Amount = 1,
					Source = CopernicusGameCurrencySource.QuestComplete,
					Type = CopernicusGameCurrencyType.Pack,
					SubType = rewards.pack[i],
				};
				SendCopernicusGameCurrencyEventSignal.Dispatch(packReward);
			}
		}

		void SendMetricsForCardRewards(QuestReward rewards, PlayerInventory localPlayerInventory)
		{
			// A missing card id becomes -1. When the card is not owned, TryGetValue leaves
			// cardCount at 0, so the reported balance is 1.
			int cardId = rewards.cardId ?? -1;
			int cardCount;
			localPlayerInventory.Cards.TryGetValue(cardId, out cardCount);
			var cardRewardMessage = new CopernicusGameCurrencyEvent
			{
				Amount = 1,
				CurrentBalanceAfterEvent = cardCount + 1, // we don't get profile back unless we explicitly request it, so just calculate based on what we have.
				Source = CopernicusGameCurrencySource.QuestComplete,
				Type = CopernicusGameCurrencyType.Card,
				SubType = cardId.ToString()
			};
			SendCopernicusGameCurrencyEventSignal.Dispatch(cardRewardMessage);
		}
	}
}
