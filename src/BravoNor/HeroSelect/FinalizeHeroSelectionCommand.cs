/*
 * Completes the player selection data by looking up the HeroConfig for the chosen hero id and
 * copying its AssetId next to that id.
 */
using BravoNor.Application;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Game;

namespace BravoNor.HeroSelect
{
	public class FinalizeHeroSelectionCommand : HeroesCommand
	{
		[Inject]
		public HeroDataService HeroService
		{
			private get;
			set;
		}

		[Inject]
		public GameConfig GameConfig
		{
			private get;
			set;
		}

		public override void Execute()
		{
			HeroConfig hero = HeroService.GetHero(GameConfig.PlayerSelectionData.HeroId);
			GameConfig.PlayerSelectionData.HeroAssetId = hero.AssetId;
		}
	}
}
