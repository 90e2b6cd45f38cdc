/*
 * Screen view for the game-over rewards screen, carrying its title, the screen animator with its
 * trigger and state names, and the five reward panels. The two getters reach through the
 * event-point panel to its nested progress bar and reward views, so callers need not walk that
 * chain themselves.
 */
using BravoNor.Common;
using BravoNor.ScheduledEvents;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.GameOver
{
    public class GameOverRewardsView : ScreenView<GameOverRewardsViewContext>
    {
        [SerializeField] public LocalizedTextSetter Title;

        [SerializeField] public Animator ScreenAnimator;
        [SerializeField] public StateMachineBehaviourListener StateMachineBehaviourListener;
        [SerializeField] public string ShowAnim;
        [SerializeField] public string HideAnim;
        [SerializeField] public string ShownStateName;
        [SerializeField] public string HiddenStateName;

        [SerializeField] public GameOverGemRewardsPresentationView GemRewardsPresentation;
        [SerializeField] public GameOverEventPointRewardsPresentationView EventPointRewardsPresentation;
        [SerializeField] public GameOverSparkRewardsPresentationView SparkRewardsPresentation;
        [SerializeField] public GameOverPackRewardsPresentationView PackRewardsPresentation;
        [SerializeField] public GameOverCardRewardsPresentationView CardRewardsPresentation;

        /// <summary>
        /// Both getters assume EventPointRewardsPresentation and its nested screen view are
        /// assigned.
        /// </summary>
        public ScheduledEventBarView GetScheduledEventBarView()
        {
            return EventPointRewardsPresentation.ScheduledEventRewardScreenView.ProgressBarView;
        }

        public ScheduledEventRewardView GetScheduledEventRewardView()
        {
            return EventPointRewardsPresentation.ScheduledEventRewardScreenView.ScheduledEventRewardView;
        }
    }
}
