/*
 * Signal carrying hero ids. Its command appends each id to the SeenHeroes collection in the local
 * data. A null or empty list returns before the local data is fetched.
 */
using BravoNor.Core.Services;
using BravoNor.LocalDataStore;
using System.Collections.Generic;

namespace BravoNor.DeckEditor.Selector
{
	public class MarkedUnlockedHeroesSeenSignal : strange.extensions.signal.impl.Signal<IList<string>> {}
	
	public class MarkedUnlockedHeroesSeenCommand : BravoNor.Application.HeroesCommand
	{
		[Inject]
		public IList<string> SeenHeroesList { private get; set; }

		[Inject]
		public LocalDataProvider LocalDataProvider { private get; set; }

		public override void Execute()
		{
			if (this.SeenHeroesList == null || this.SeenHeroesList.Count == 0)
			{
				return;
			}

			var persistedData = LocalDataProvider.GetLocalData();
			for (int i = 0; i < SeenHeroesList.Count; i++)
			{
				string heroId = SeenHeroesList[i];
				persistedData.SeenHeroes.Add(heroId);
			}
		}
	}
}
