/*
 * Reads the remote boolean property "IsArenaLocked" through the GATS client and dispatches exactly
 * one of two signals: the locked one when the value is true, the unlocked one otherwise.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Progression;

namespace BravoNor.LandingScreen
{
    public class UpdateArenaStateCommand : HeroesCommand
    {
        [Inject] public GatsClientInterface GatsClient { private get; set; }
        [Inject] public ShowArenaAsLockedSignal ShowArenaAsLockedSignal { private get; set; }
        [Inject] public ShowArenaAsUnlockedSignal ShowArenaAsUnlockedSignal { private get; set; }

        public override void Execute()
        {
            bool isArenaLocked = IsArenaLocked();
            if (isArenaLocked)
            {
                ShowArenaAsLockedSignal.Dispatch();
            }
            else
            {
                ShowArenaAsUnlockedSignal.Dispatch();
            }
        }

        private bool IsArenaLocked()
        {
            // When the property is absent the arena is treated as unlocked.
            const bool defaultIsLocked = false;
            return GatsClient.GetBooleanProperty("IsArenaLocked", defaultIsLocked);
        }
    }
}
