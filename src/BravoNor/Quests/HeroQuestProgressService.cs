/*
 * Builds HeroQuestChainProgress summaries for heroes. Each one combines the active quest and chain
 * status from ClientQuestHolder with the chain list from IHeroQuestChainDataService.
 * LoadHeroQuestProgresses calls GetProgressForHero for every id HeroDataService returns, in that
 * order.
 */
using System.Collections.Generic;
using BravoNor.Core.Services;
using BravoNor.Game;
namespace BravoNor.Quests
{
	public class HeroQuestProgressService : IHeroQuestProgressService
	{
		[Inject]
		public HeroDataService HeroDataService { private get; set; }
		
		[Inject]
		public IHeroQuestChainDataService HeroQuestChainDataService { private get; set; }
		
		[Inject]
		public ClientQuestHolder ClientQuestHolder { private get; set; }
		
		public HeroQuestProgressService()
		{
		}
		
		public List<HeroQuestChainProgress> LoadHeroQuestProgresses()
		{
			List<string> heroIds = HeroDataService.GetAllHeroIds();
			var list = new List<HeroQuestChainProgress>();
			for (int i = 0; i < heroIds.Count; i++)
			{
				string heroId = heroIds[i];
				HeroQuestChainProgress progress = GetProgressForHero(heroId);
				list.Add(progress);
			}
			return list;
		}
		
		public HeroQuestChainProgress GetProgressForHero(string heroId)
		{
			// A null or empty id yields null, and LoadHeroQuestProgresses adds that null to its
			// list unchanged.
			if (string.IsNullOrEmpty(heroId))
			{
				return null;
			}
			string curQuestId = ClientQuestHolder.GetActiveHeroQuest(heroId);
			QuestChainStatus chainStatus = ClientQuestHolder.GetHeroChainStatus(heroId);
			List<QuestChainJson> dataForHero = HeroQuestChainDataService.GetDataForHero(heroId);
			// A hero without chain data is reported as Locked, with index -1 and an empty chain,
			// whatever status ClientQuestHolder holds.
			if (dataForHero == null)
			{
				return new HeroQuestChainProgress
				{
					HeroId = heroId,
					ChainProgressStatus = QuestChainStatus.Locked,
					CurrentQuestIndex = -1,
					TotalQuestsInChain = 0,
					CurrentQuestId = string.Empty,
					OverviewLocKey = string.Empty
				};
			}
			int count = dataForHero.Count;
			// Index rules: Complete gives the chain length, so a 5-quest chain reports 5 of 5.
			// InProgress gives the position of the active quest, for example 2 when it is third,
			// or -1 when it is not in the list. Any other status leaves 0.
			int num = 0;
			switch (chainStatus)
			{
			case QuestChainStatus.Complete:
				num = count;
				break;
			case QuestChainStatus.InProgress:
				num = dataForHero.FindIndex((QuestChainJson arg) => arg.Id == curQuestId);
				break;
			}
			string overviewLocKey = string.Empty;
			if (dataForHero.Count > 0)
			{
				overviewLocKey = dataForHero[0].OverviewLocKey;
			}
			return new HeroQuestChainProgress
			{
				HeroId = heroId,
				ChainProgressStatus = chainStatus,
				CurrentQuestIndex = num,
				TotalQuestsInChain = count,
				CurrentQuestId = curQuestId,
				OverviewLocKey = overviewLocKey
			};
		}
	}
}
