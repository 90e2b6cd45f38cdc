/*
 * Turns a triggered-ability start record into queued animations. ProcessRecord gathers the later
 * history records for the same source card and ability group and marks them processed. It then
 * queues an ability animation, preceded by an activation animation for super power cards, unless
 * the card is a fighter with nothing to animate. If some of those records create or replace cards
 * whose views must load first, history processing is paused and the animation is told to wait. Up
 * to two load tasks then run, and PostProcessRecord counts them down through the shared
 * pendingLoadCount before resuming history.
 */
using System.Collections.Generic;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
	public class TriggeredAbilityStartRecordProcessor
	{
		[Inject]
		public EffectAnimationFactory AnimationFactory { private get; set; }

		[Inject]
		public EffectAnimationQueue AnimationQueue { private get; set; }

		[Inject]
		public HistoryProcessorModel HistoryProcessorModel { private get; set; }

		[Inject]
		public HistoryFilter HistoryFilter { private get; set; }

		[Inject]
		public TriggeredAbilityAnimationFactory AbilityAnimationFactory { private get; set; }

		[Inject]
		public EntityModel EntityModel { private get; set; }

		[Inject]
		public CardTypeUtils CardTypeUtils { private get; set; }

		[Inject]
		public HeroDataService HeroDataService { private get; set; }
		
		[Inject]
		public HistoryCreatedCardFinder HistoryPreloadCardFinder { private get; set; }

		[Inject]
		public LoadCardsTaskFactory LoadCardsTaskFactory { private get; set; }

		/// <summary>
		/// Number of load tasks still running for the animation most recently added. It is written
		/// by AddAnimation and decremented by PostProcessRecord.
		/// </summary>
		private int pendingLoadCount;

		public void ProcessRecord(TriggeredAbilityStartRecord record)
		{
			int cardEntityId = record.GetInt(RecordKey.SourceId);
			int abilityGroupId = record.GetInt(RecordKey.AbilityGroupId);
			bool isFighter = CardTypeUtils.IsFighterCard(cardEntityId);
			int historyIndex = HistoryProcessorModel.CurrentPositionInHistory;
			// Filtering starts one past the current history position, so only records after this
			// start record are gathered.
			List<Record> relevantRecords = HistoryFilter.FilterRecordsByAbilityGroupId(cardEntityId, historyIndex + 1, abilityGroupId);
			ProcessRecordGroup(isFighter, relevantRecords, cardEntityId, abilityGroupId);
		}

		private void ProcessRecordGroup(bool isFighter, List<Record> relevantRecords, int cardEntityId, int abilityGroupId)
		{
			// Records are marked processed before the fighter check, so they count as consumed
			// even when no animation is queued.
			HistoryProcessorModel.MarkRecordAsProcessed(relevantRecords);
			// Non-fighter cards always get an animation. A fighter gets one only if the group
			// holds something other than TriggeredAbilityStartRecords.
			if (!isFighter || HasAnimatableRecords(relevantRecords))
			{
				AddAnimation(cardEntityId, abilityGroupId, relevantRecords);
			}
		}

		private static bool HasAnimatableRecords(IEnumerable<Record> relevantRecords)
		{
			foreach (var record in relevantRecords)
			{
				if (!(record is TriggeredAbilityStartRecord))
				{
					return true;
				}
			}

			return false;
		}

		private void AddAnimation(int cardEntityId, int abilityGroupId, List<Record> relevantRecords)
		{
			// The super power activation animation is queued before the ability animation, so it
			// plays first.
			if (CardTypeUtils.IsSuperPower(cardEntityId))
			{
				AddSuperPowerAnimation(cardEntityId);
			}

			TriggeredAbilityEffectAnimation animation = AddAbilityAnimation(abilityGroupId, cardEntityId, relevantRecords);

			List<CardIdData> cardsToLoad = HistoryPreloadCardFinder.FindCardsToLoad(relevantRecords);
			List<CardIdData> replacedCardsToPreload = HistoryPreloadCardFinder.FindCardsToLoadForReplace(relevantRecords);
			if (cardsToLoad.Count > 0 || replacedCardsToPreload.Count > 0)
			{
				HistoryProcessorModel.Pause();
				animation.SetWaitForLoad();
				// Counts the tasks about to start, one per non-empty list. With both lists
				// non-empty this is 2: the first PostProcessRecord call drops it to 1 and returns,
				// and the second drops it to 0 and resumes.
				pendingLoadCount = (cardsToLoad.Count > 0 ? 1 : 0) + (replacedCardsToPreload.Count > 0 ? 1 : 0);
			}

			if (cardsToLoad.Count > 0)
			{
				// Each task calls PostProcessRecord on finish; history resumes only after the last
				// running task finishes.
				LoadCardsTask task = LoadCardsTaskFactory.CreateLoadCardsTask(cardsToLoad, PostProcessRecord, animation);
				task.Start();
			}

			if (replacedCardsToPreload.Count > 0)
			{
				LoadCardsTask task = LoadCardsTaskFactory.CreateLoadCardsTask(replacedCardsToPreload, PostProcessRecord, animation);
				task.ReplaceViewObject = true;
				task.Start();
			}
		}

		/// <summary>
		/// Load task callback. Its data is the animation passed to CreateLoadCardsTask, which is
		/// what the cast relies on.
		/// </summary>
		public void PostProcessRecord(object data)
		{
			var animation = (TriggeredAbilityEffectAnimation)data;
			if (--pendingLoadCount > 0)
			{
				return;
			}

			animation.HandleCommandLoadComplete();
			HistoryProcessorModel.Resume();
		}

		private void AddSuperPowerAnimation(int cardEntityId)
		{
			Entity cardEntity = EntityModel.GetEntityById(cardEntityId);
			int playerId = cardEntity.GetComponent<Owner>().OwnerId;
			// Whether this is the owner's primary super power decides which activation animation
			// plays. Both animations carry the owner's player id.
			bool isPrimarySuperPowerForPlayer = CardTypeUtils.IsPrimarySuperPowerForPlayer(cardEntityId, playerId, HeroDataService);
			if (isPrimarySuperPowerForPlayer)
			{
				PrimaryPowerActivateEffectAnimation superPowerAnim = AnimationFactory.CreateEffectAnimation<PrimaryPowerActivateEffectAnimation>();
				superPowerAnim.PlayerId = playerId;
				AnimationQueue.AddAnimation(superPowerAnim);
			}
			else
			{
				SecondaryPowerActivateEffectAnimation superPowerAnim = AnimationFactory.CreateEffectAnimation<SecondaryPowerActivateEffectAnimation>();
				superPowerAnim.PlayerId = playerId;
				AnimationQueue.AddAnimation(superPowerAnim);
			}
		}

		private TriggeredAbilityEffectAnimation AddAbilityAnimation(int abilityGroupId, int cardEntityId, List<Record> relevantRecords)
		{
			TriggeredAbilityEffectAnimation animation = AbilityAnimationFactory.CreateAbilityAnimation(abilityGroupId, cardEntityId, relevantRecords);
			AnimationQueue.AddAnimation(animation);
			return animation;
		}
	}
}
