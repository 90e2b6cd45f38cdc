/*
 * Runs the quest rollup presentation in a test scene against a test HUD gem counter. Awake
 * connects a gem-increase signal to a reward tween util and builds the controller around it. It
 * also chains new-quest roll-ins after all rewards are collected and queues every test
 * presentation. StartPresentation then starts the controller. Each gem increase raises a target
 * amount, and Update counts the displayed gems toward it.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Quests;
using BravoNor.Quests.HeroQuest;
using UnityEngine;

namespace BravoNor.UI
{
	public class QuestRollupTestController : MonoBehaviour
	{
		public QuestRollupScreenView QuestRollupScreenView;
		public GameObject QuestPanelPrefab;
		public QuestPanelConfig QuestPanelConfig;
		public HudView TestHudView;
		public List<QuestRollupQuestPresentation> TestPresentations = new List<QuestRollupQuestPresentation>();

		private QuestRollupPresentationController Controller;

		private readonly AnimateGemIncreaseSignal TestAnimateGemIncreaseSignal = new AnimateGemIncreaseSignal();

		private int TestGemAmount = 100;

		private int TargetGemAmount = 100;

		public void Awake()
		{
			this.TestAnimateGemIncreaseSignal.AddListener(this.HandleAnimateGemIncrease);
			this.TestHudView.GemCounterView.SetGemCount(this.TestGemAmount.ToString());
			var tweenUtil = this.CreateTweenUtil();
			this.Controller = new QuestRollupPresentationController(this.QuestRollupScreenView,
				this.QuestPanelPrefab,
				this.QuestPanelConfig,
				tweenUtil);

			// New quests roll in only after every reward has been collected.
			this.Controller.OnAllRewardsCollectedSignal.AddListener(this.Controller.StartNewQuestRollins);

			for (int i = 0; i < this.TestPresentations.Count; ++i)
			{
				// IsNewQuest is derived from the presentation Type, so the inspector data cannot
				// contradict it.
				this.TestPresentations[i].PanelData.IsNewQuest = (this.TestPresentations[i].Type == QuestRollupQuestPresentationType.NewQuest);
				this.Controller.AddQuestPresentation(this.TestPresentations[i]);
			}
		}

		private IQuestRewardTweenUtil CreateTweenUtil()
		{
			var topHud = CreateTopHudProvider();
			var testTween = new QuestRewardTweenTweenUtil()
			{
				TopHudProvider = topHud,
				AnimateGemIncreaseSignal = this.TestAnimateGemIncreaseSignal
			};
			return testTween;
		}

		private TopHudProvider CreateTopHudProvider()
		{
			TopHudProvider topHudProvider = new TopHudProvider();
			topHudProvider.SetTopHud(this.TestHudView);
			return topHudProvider;
		}

		void HandleAnimateGemIncrease(int gemCount)
		{
			// Only the target moves here; Update animates the visible count.
			this.TargetGemAmount += gemCount;
		}

		void Update()
		{
			if ( this.TargetGemAmount != this.TestGemAmount )
			{
				// The count goes up by one gem per frame, so a 20-gem reward takes 20 frames to
				// show in full.
				this.TestGemAmount += 1;
				this.TestHudView.GemCounterView.SetGemCount(this.TestGemAmount.ToString());
			}

		}

		public void StartPresentation()
		{
			this.Controller.StartPresentation();
		}
	}
}
