/*
 * Loads the fixed BoardShell scene through LoadSceneCommand's additive loading.
 */
namespace BravoNor.Game
{
	public class LoadBoardShellCommand : LoadSceneCommand
	{
 		protected override string GetSceneName()
 		{
 			return "BoardShell";
 		}
	}
}
