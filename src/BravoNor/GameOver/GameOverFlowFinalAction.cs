/*
 * Where the game over flow goes when it ends. None is the default value because it comes first.
 */
namespace BravoNor.GameOver
{
	public enum GameOverFlowFinalAction
	{
		None,
		NextBattle,
		ReturnToHq,
		PlayAgain,
        StartNewPvpGame,
        ShowDeckBuilderFtue
	}
}
