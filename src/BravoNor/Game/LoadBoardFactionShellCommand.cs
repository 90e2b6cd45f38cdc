/*
 * Loads, through LoadSceneCommand, the faction shell scene whose name BoardFactionShellNameDecider
 * picks for the local player.
 */
namespace BravoNor.Game
{
    public class LoadBoardFactionShellCommand : LoadSceneCommand
    {
        [Inject]
        public BoardFactionShellNameDecider NameDecider { private get; set; }

        protected override string GetSceneName()
        {
            return NameDecider.GetBoardFactionShellName();
        }
    }
}
