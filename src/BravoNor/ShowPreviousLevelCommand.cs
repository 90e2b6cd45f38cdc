/*
 * Pops the current level id and additively loads the id now on top. The stack needs at least two
 * entries, or Pop or Peek throws.
 */
using BravoNor.Application;
using BravoNor.Game;

namespace BravoNor
{
	public class ShowPreviousLevelCommand : HeroesCommand
	{
		[Inject]
		public LevelStack LevelStack { private get; set; }
	
		[Inject]
		public LevelLoader LevelLoader { private get; set; }

		public override void Execute()
		{
			LevelStack.LevelIdStack.Pop();
			LevelLoader.LoadLevelAdditiveAsync(LevelStack.LevelIdStack.Peek());
		}
	}
}
