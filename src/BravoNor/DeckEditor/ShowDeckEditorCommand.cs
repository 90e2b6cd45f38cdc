/*
 * Fills the injected deck editor screen with its name, card config, prefab path, a HUD based on
 * the hidden preset with the chat icon on, and its presence key, then shows it. When ShowAsOverlay
 * is set the screen loader replaces the current screen and keeps it; otherwise every screen is
 * popped before this one is shown.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using BravoNor.Application;
using BravoNor.Decks;
using BravoNor.Common;
using BravoNor.Social;
using BravoNor.UI;
using BravoNor.Utilities;

namespace BravoNor.DeckEditor
{
	public class ShowDeckEditorCommand : HeroesCommand
	{
		[Inject]
		public CardScreenConfig CardScreenConfig {private get;set;}

		[Inject]
		public bool ShowAsOverlay {private get;set;}

		[Inject] 
		public ScreenLoader ScreenLoader {private get;set;}

		[Inject]
		public DeckEditorLoadableScreen Screen {private get;set;}
		
		public override void Execute()
		{
			Screen.Name = "DeckEditor";
			Screen.CardScreenConfig = CardScreenConfig;
			Screen.PrefabPaths.Add ("Prefabs/UI/DeckEditorScreen");
			Screen.ScreenConfig.HudConfig = TopHudConfig.CloneHudConfig (TopHudConfig.HiddenConfig);
			Screen.ScreenConfig.HudConfig.ShowChatIcon = true;
			Screen.ScreenConfig.Presence = HeroesPresenceKey.DeckEditor;

			if (ShowAsOverlay)
			{
				ScreenLoader.ReplaceScreenAndMaintainAsync(Screen);
			}
			else
			{
				ScreenLoader.PopAllAndShow(Screen);
			}
		}
	}
}
