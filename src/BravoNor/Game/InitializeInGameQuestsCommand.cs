/*
 * Activates the quests that track progress in this game. The selected hero's current chain quest
 * is activated first, if that chain is in progress. Then every active non-hero quest from the
 * client holder is activated. Any quest whose definition lookup returns null is skipped.
 */
namespace BravoNor.Game {

	using strange.extensions.command.impl;
	using strange.extensions.injector.api;
	using BravoNor.Quests;

	public class InitializeInGameQuestsCommand : Command {

		[Inject]
		public GameConfig GameConfig { private get; set; }

		[Inject]
		public IHeroQuestProgressService HeroQuests { private get; set; }

		[Inject]
		public QuestDefinitionDataService QuestDefinitions { private get; set; }

		[Inject]
		public ActiveInGameQuests ActiveQuests { private get; set; }

		[Inject]
		public ClientQuestHolder ClientQuestHolder { private get; set; }

		public override void Execute() {

			string currentHeroId = GameConfig.PlayerSelectionData.HeroId;
			// May be null for a hero with no progress; ShouldActivateCurrentQuest checks for that.
			HeroQuestChainProgress currentHeroQuestProgress = HeroQuests.GetProgressForHero(currentHeroId);

			if (ShouldActivateCurrentQuest(currentHeroQuestProgress)) {
				ActivateCurrentQuest(currentHeroQuestProgress);    
			}

			foreach (var activeNonHeroQuest in ClientQuestHolder.GetActiveNonHeroQuests()) {
				QuestDefinition quest = QuestDefinitions.GetDataForQuest(activeNonHeroQuest);
				if (quest != null) {
					ActiveQuests.ActivateQuest(activeNonHeroQuest, quest);
				}
			}
		}

		private void ActivateCurrentQuest( HeroQuestChainProgress currentHeroQuestProgress ) {
			string questId = currentHeroQuestProgress.CurrentQuestId;

			QuestDefinition quest = QuestDefinitions.GetDataForQuest(questId);
			if (quest != null) {
				ActiveQuests.ActivateQuest(questId, quest);
			}
		}

		private static bool ShouldActivateCurrentQuest( HeroQuestChainProgress currentHeroQuestProgress ) {
			// Only an InProgress chain qualifies; null progress or any other status skips the hero
			// quest.
			return currentHeroQuestProgress != null && currentHeroQuestProgress.ChainProgressStatus == QuestChainStatus.InProgress;
		}
	}
}
