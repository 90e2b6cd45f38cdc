namespace BravoNor.Application
{
    /// <summary>
    /// Loads the Init bank, the global banks and the menu bank.
    /// </summary>
    public class LoadInitialSoundBanksCommand : TimedCommand
    {
        [Inject]
        public SoundManagerInterface SoundManager { private get; set; }

        protected override void OnExecute()
        {
            SoundManager.LoadInitialSoundBanks();
        }
    }
}
