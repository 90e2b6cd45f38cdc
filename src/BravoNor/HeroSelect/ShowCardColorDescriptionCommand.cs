/*
 * Sets up the injected loadable screen with the chosen card color, the description prefab path, a
 * name and a fading ScreenConfig. It then overlays that screen on the current one asynchronously.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine.Components;

namespace BravoNor.HeroSelect
{
	public class ShowCardColorDescriptionCommand : HeroesCommand
	{
		[Inject]
		public CardColor CardColor
		{
			private get;
			set;
		}

		[Inject]
		public ScreenLoader ScreenLoader
		{
			private get;
			set;
		}

		[Inject]
		public CardColorDescriptionLoadableScreen Screen
		{
			private get;
			set;
		}

		public override void Execute()
		{
			Screen.CardColor = CardColor;
			Screen.PrefabPaths.Add("Prefabs/UI/CardColorDescriptionScreen");
			Screen.Name = "CardColorDescriptionScreen";
			Screen.ScreenConfig = new ScreenConfig
			{
				UseFade = true
			};
			ScreenLoader.OverlayScreenAsync(Screen);
		}
	}
}
