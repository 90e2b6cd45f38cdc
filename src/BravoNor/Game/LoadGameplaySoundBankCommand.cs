/*
 * Loads the gameplay sound bank through the SoundBankManager instance fetched when the command is
 * created.
 */
namespace BravoNor.Game
{
    public class LoadGameplaySoundBankCommand : Application.TimedCommand
    {
        private readonly SoundBankManager SoundBankManager = SoundBankManager.GetInstance();

        protected override void OnExecute()
        {
            SoundBankManager.LoadGameplaySounds();
        }
    }
}
