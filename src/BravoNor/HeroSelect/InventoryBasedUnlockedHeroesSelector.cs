/*
 * Walks the hero ids held as keys in the local player inventory, looks each one up in the hero
 * data service, and keeps those whose faction matches. Ids with no hero data are logged and
 * skipped.
 */
using System.Collections.Generic;
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Inventory;

namespace BravoNor.HeroSelect
{
	/// <summary>
	/// Lists heroes owned in the local inventory whose faction matches. Passing All returns
	/// every owned hero.
	/// </summary>
	public class InventoryBasedUnlockedHeroesSelector : UnlockedHeroesSelector
	{
		[Inject]
		public HeroDataService HeroDataService
		{
			private get;
			set;
		}

		[Inject]
		public PlayerInventoryHolder PlayerInventoryHolder
		{
			private get;
			set;
		}

		[Inject]
		public ChannelLogger ChannelLogger
		{
			private get;
			set;
		}

		public IList<string> GetUnlockedHeroes(FactionType forFaction)
		{
			List<string> list = new List<string>();
			Dictionary<string, int> heroInventory = GetHeroInventory();
			foreach (KeyValuePair<string, int> item in heroInventory)
			{
				try
				{
					// GetHero runs before the All test, so even with All a hero lacking data
					// throws and is left out.
					if (HeroDataService.GetHero(item.Key).Faction == forFaction || forFaction == FactionType.All)
					{
						list.Add(item.Key);
					}
				}
				catch (MissingHeroDataException ex)
				{
					// Logging rather than rethrowing keeps one bad entry from aborting the whole
					// list.
					ChannelLogger.LogError("INV", ex.ToString());
				}
			}
			return list;
		}

		private Dictionary<string, int> GetHeroInventory()
		{
			// Only the keys are used; the int counts are ignored.
			return PlayerInventoryHolder.GetLocalPlayerInventory().Heroes;
		}
	}
}
