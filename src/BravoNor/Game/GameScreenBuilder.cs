/*
 * Template for building the game screen. Subclasses supply the prefab path and presence key, and
 * BuildScreen applies them to the injected GameScreen along with a top HUD that shows the chat
 * icon and settings button.
 */
using BravoNor.Common;
using BravoNor.Social;
using BravoNor.UI;
using System;

namespace BravoNor.Game
{
	public abstract class GameScreenBuilder
	{
        protected abstract String GetScreenPrefabPath();

        protected abstract HeroesPresenceKey GetPresenceKey();

		[Inject]
        public GameScreen Screen { private get; set; }
		
		public LoadableScreen BuildScreen()
		{
			string screenPath = GetScreenPrefabPath();
			Screen.PrefabPaths.Add(screenPath);
			Screen.Name = "Game";

			Screen.ScreenConfig = new ScreenConfig
			{
				HudConfig = new TopHudConfig()
				{
					ShowChatIcon = true,
					ShowSettingsButton = true,
				},
                Presence = GetPresenceKey(),
			};

			// The screen subscribes to the ready signal before it is returned, so it waits for the
			// view to report readiness.
			Screen.WaitsForView = true;
			Screen.StartWaitingForView();
			return Screen;
		}
	}
}
