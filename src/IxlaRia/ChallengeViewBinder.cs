/*
 * Registers the challenge screen's wiring: two signals as singletons, ChallengeMenuView with
 * ChallengeMenuMediator, and ChallengeShowScreenSignal with ChallengeShowScreenCommand.
 */
namespace IxlaRia
{
    public class ChallengeViewBinder : BinderHelper
    {
        public override void BindInjections()
        {
            // Shared instances let dispatchers and listeners meet on one signal object.
            this.BindTypeToSingleton<ChallengeShowScreenSignal>();
            this.BindTypeToSingleton<ChallengeScreenVisibleSignal>();
        }
        public override void BindMediators()
        {
            this.BindViewToMediator<ChallengeMenuView, ChallengeMenuMediator>();
        }
        public override void BindCommands()
        {
            this.BindSignalToCommand<ChallengeShowScreenSignal, ChallengeShowScreenCommand>();
        }
    }
}
