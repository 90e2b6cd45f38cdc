/*
 * Loads the menu sounds through the shared SoundBankManager instance, then tells the game-over
 * flow coordinator that the sound banks were swapped.
 */
using BravoNor.Application;

namespace BravoNor.GameOver
{
    public class LoadMenuSoundBankCommand : HeroesCommand
    {
        [Inject] public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        private readonly SoundBankManager SoundBankManager = SoundBankManager.GetInstance();

        public override void Execute()
        {
            SoundBankManager.LoadMenuSounds();
            GameOverFlowCoordinator.SoundBanksSwapped();
        }
    }
}
