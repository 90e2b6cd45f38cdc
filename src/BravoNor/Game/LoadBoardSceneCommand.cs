
/*
 * Loads the scene named by GameConfig.BoardName through LoadSceneCommand, then dispatches
 * BoardLoadedSignal once that scene's load request completes.
 */
namespace BravoNor.Game
{
	public class LoadBoardSceneCommand : LoadSceneCommand
	{
		#pragma warning disable
 		[Inject]
		public BoardLoadedSignal BoardLoadedSignal { private get; set;}
			
 		[Inject]
		public GameConfig GameConfig { private get; set;}
 		#pragma warning restore

 		protected override string GetSceneName()
 		{
 			return GameConfig.BoardName;
 		}

        protected override void HandleSceneLoadComplete()
        {
            BoardLoadedSignal.Dispatch();
        }
	}
}
