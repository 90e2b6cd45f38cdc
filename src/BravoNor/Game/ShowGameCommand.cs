using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;

namespace BravoNor.Game
{
	/// <summary>
	/// Loads the game screen for the current match type in place of the screen on top: the PvP
	/// game for PvP matches, the test game for test matches, else the PvE game.
	/// </summary>
	public class ShowGameCommand : HeroesCommand
	{
		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public MatchType MatchType { private get; set; }

		[Inject]
		public PVEGameLoadableScreenBuilder PveScreenBuilder { private get; set; }

		[Inject]
		public PVEGameTestScreenBuilder TestScreenBuilder { private get; set; }

		[Inject]
		public PVPScreenBuilder PvpScreenBuilder { private get; set; }

		public override void Execute()
		{
			ScreenLoader.ReplaceScreenAndMaintainAsync(GetScreenBuilder().BuildScreen());
		}

		private GameScreenBuilder GetScreenBuilder()
		{
			if (MatchType.IsPvp())
			{
				return PvpScreenBuilder;
			}
			if (MatchType.IsTest())
			{
				return TestScreenBuilder;
			}
			return PveScreenBuilder;
		}
	}
}
