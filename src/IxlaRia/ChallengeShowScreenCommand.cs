using strange.extensions.command.impl;

namespace IxlaRia
{
    /// <summary>
    /// Attempts to determine if both the host and challengers app versions are
    /// compatible with eachother.  If compatible, it loads the challenge menu view,
    /// if not, it will dispatch a toast notification to the player notifying them
    /// that their version is incompatible.
    /// </summary>
    public class ChallengeShowScreenCommand : Command
    {
        [Inject]
        public IScreenLoader ScreenLoader { get; set; }
        [Inject]
        public FriendRecord FriendRecord { get; set; }
        [Inject]
        public ChallengeOpponentCompatibilityTestSignal ChallengeOpponentCompatibilityTestSignal { get; set; }
        [Inject]
        public ChallengeShowOpponentIncompatibleToastSignal ChallengeShowOpponentIncompatibleToastSignal { get; set; }

        public override void Execute()
        {
            PrepareChallengeAttempt();
        }

        private void PrepareChallengeAttempt()
        {
            // The result arrives through the callback, so the screen is loaded only once the test
            // has answered.
            this.ChallengeOpponentCompatibilityTestSignal.Dispatch(this.FriendRecord, PrepareChallengeResult);
        }

        /// <summary>
        /// Either the menu opens with this friend set as opponent, or only the incompatibility
        /// toast is shown; never both.
        /// </summary>
        private void PrepareChallengeResult(bool allowed)
        {
            if (allowed)
            {
                ChallengeMenuView view = this.ScreenLoader.LoadScreenView<ChallengeMenuView>(PrefabPathConfigKey.ChallengeMenu);
                // The opponent must be set before the player can send a challenge, because sending
                // reads View.Opponent.PersonaId.
                view.SetOpponent(this.FriendRecord);
            }
            else
            {
                this.ChallengeShowOpponentIncompatibleToastSignal.Dispatch(this.FriendRecord);
            }
        }
    }
}
