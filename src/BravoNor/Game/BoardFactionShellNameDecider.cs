
/*
 * Returns the faction shell scene name from the local player's faction choice: plants or zombies.
 */
namespace BravoNor.Game
{
    public class BoardFactionShellNameDecider
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }

        public string GetBoardFactionShellName()
        {
            return GameConfig.LocalPlayerChosePlants() ? "PlantsShell" : "ZombiesShell";
        }
    }
}
