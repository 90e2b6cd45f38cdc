using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.GameOver;
using TMPro;
using UnityEngine;

namespace BravoNor.Launcher
{
    // The rewards' prefabs: the rewards screen that the game over flow, quests and rewarded videos
    // show their rewards on, the game over flow's pack rewards screen, and the cheat purchase flow's
    // outcome selector of a build with cheats on.
    public static partial class Prefabs
    {
        static partial void DeclareGameOver()
        {
            EngineLoop.PrefabContents["Prefabs/UI/GameOverRewardsScreen"] = HoldGameOverRewards;
            // The pack rewards screen (ShowRewardedPacksCommand): its view, with the animator it
            // drives and the listener of the animator's states; its outro leaves through the exit
            // state.
            EngineLoop.PrefabContents["Prefabs/UI/" + ScreenName.GAME_OVER_PACK_REWARDS] = prefab =>
            {
                prefab.AddComponent<Animator>();
                prefab.AddComponent<StateMachineBehaviourListener>();
                prefab.AddComponent<GameOverPackRewardsView>();
                prefab.AddComponent<TriggeredAnimation>().Leaving(AnimatorParameters.ExitTrigger.Name, AnimatorStates.ExitState.Name);
            };
            // The cheat purchase flow's outcome selector (ShowCheatPurchaseFlowSelectorCommand): its
            // view, with the sku label and one button for each outcome.
            EngineLoop.PrefabContents["Prefabs/UI/Store/CheatPurchaseFlowSelector"] = prefab =>
            {
                var selector = prefab.AddComponent<BravoNor.Purchasing.CheatPurchaseFlowSelectorView>();
                selector.SkuLabel = Child<TextMeshProUGUI>(prefab, "Sku");
                selector.ValidateSkuInvalidButton = OutcomeButton(prefab, "ValidateSkuInvalid");
                selector.ValidateSkuErrorButton = OutcomeButton(prefab, "ValidateSkuError");
                selector.PlatformDeferredButton = OutcomeButton(prefab, "PlatformDeferred");
                selector.PlatformUserCancelButton = OutcomeButton(prefab, "PlatformUserCancel");
                selector.PlatformErrorButton = OutcomeButton(prefab, "PlatformError");
                selector.FulfillRvsFailureButton = OutcomeButton(prefab, "FulfillRvsFailure");
                selector.FulfillInsufficientCurrencyButton = OutcomeButton(prefab, "FulfillInsufficientCurrency");
                selector.FulfillAlreadyGrantedButton = OutcomeButton(prefab, "FulfillAlreadyGranted");
                selector.FulfillErrorButton = OutcomeButton(prefab, "FulfillError");
                selector.SuccessButton = OutcomeButton(prefab, "Success");
            };
        }

        private static GameObject OutcomeButton(GameObject parent, string name)
        {
            return Child<UnityEngine.UI.Button>(parent, name).gameObject;
        }

        // The rewards screen (ShowGameOverRewardsScreenCommand): its view on the canvas the rewards
        // fly over, with its title, the animator that shows and hides the screen and the listener of
        // its states, and a presentation of each kind of reward.
        private static void HoldGameOverRewards(GameObject prefab)
        {
            Canvas canvas = prefab.AddComponent<Canvas>();
            var rewards = prefab.AddComponent<GameOverRewardsView>();
            rewards.Title = Child<TextMeshProUGUI>(prefab, "Title").gameObject.AddComponent<BravoNor.Utilities.LocalizedTextSetter>();
            rewards.ScreenAnimator = prefab.AddComponent<Animator>();
            rewards.StateMachineBehaviourListener = prefab.AddComponent<StateMachineBehaviourListener>();
            rewards.ShowAnim = "Show";
            rewards.HideAnim = "Hide";
            rewards.ShownStateName = "Shown";
            rewards.HiddenStateName = "Hidden";
            prefab.AddComponent<TriggeredAnimation>().On(rewards.ShowAnim, rewards.ShownStateName).On(rewards.HideAnim, rewards.HiddenStateName);
            rewards.GemRewardsPresentation = RewardPresentationPart<GameOverGemRewardsPresentationView>(prefab, "Gems", canvas);
            rewards.SparkRewardsPresentation = RewardPresentationPart<GameOverSparkRewardsPresentationView>(prefab, "Sparks", canvas);
            rewards.EventPointRewardsPresentation = HoldEventPointRewards(prefab, canvas);
            rewards.CardRewardsPresentation = RewardPresentationPart<GameOverCardRewardsPresentationView>(prefab, "Card", canvas);
            rewards.PackRewardsPresentation = RewardPresentationPart<GameOverPackRewardsPresentationView>(prefab, "Pack", canvas);
        }

        // A reward's presentation: its amount, the icon that flies to the top bar over the screen's
        // canvas, and its animator with the listener of its states; the collect animation calls the
        // view to start the flight, then reaches its finished state.
        private static T RewardPresentationPart<T>(GameObject prefab, string name, Canvas canvas) where T : GameOverRewardsBasePresentationView
        {
            var presentation = UiPart<T>(prefab, name);
            GameObject holder = presentation.gameObject;
            presentation.RewardAmount = Child<TextMeshProUGUI>(holder, "Amount");
            presentation.RewardIconRig = Child<RectTransform>(holder, "Icon").gameObject;
            presentation.RewardAnimator = holder.AddComponent<Animator>();
            presentation.StateMachineBehaviourListener = holder.AddComponent<StateMachineBehaviourListener>();
            presentation.OverlayCanvas = canvas;
            presentation.ShowAnim = "Show";
            presentation.CollectAnim = "Collect";
            presentation.CollectAnimFinishedState = "CollectFinished";
            holder.AddComponent<TriggeredAnimation>().On(presentation.CollectAnim, presentation.CollectAnimFinishedState, nameof(presentation.StartRewardTween));
            return presentation;
        }

        // The event points' presentation: with a multiplier, the boost icon empties (its animator
        // follows its full bool) before the bonuses' animation shows the multiplied points and starts
        // the flight; the points fill the event's bar, and at each threshold the event's card reward
        // flies from the bar to the middle and on to its place, its animation calling the view as each
        // move ends. What the bar reads is left to the blanks.
        private static GameOverEventPointRewardsPresentationView HoldEventPointRewards(GameObject prefab, Canvas canvas)
        {
            var points = RewardPresentationPart<GameOverEventPointRewardsPresentationView>(prefab, "EventPoints", canvas);
            points.ShowBonusesAnimation = "ShowBonuses";
            points.GetComponent<TriggeredAnimation>().On(points.ShowBonusesAnimation, points.CollectAnimFinishedState, nameof(points.UpdateRewardAmountText), nameof(points.StartRewardTween));
            var screen = UiPart<BravoNor.ScheduledEvents.ScheduledEventRewardScreenView>(points.gameObject, "Event");
            points.ScheduledEventRewardScreenView = screen;
            var boost = Child<BravoNor.ScheduledEvents.ScheduledEventBoostIconView>(screen.gameObject, "Boost");
            boost.Animator = boost.gameObject.AddComponent<Animator>();
            boost.StateMachineBehaviourListener = boost.gameObject.AddComponent<StateMachineBehaviourListener>();
            boost.IsFullAnimParam = "IsFull";
            boost.SnapAnimTrigger = "Snap";
            boost.FullStateName = "Full";
            boost.EmptyStateName = "Empty";
            boost.gameObject.AddComponent<TriggeredAnimation>().While(boost.IsFullAnimParam, true, boost.FullStateName).While(boost.IsFullAnimParam, false, boost.EmptyStateName);
            screen.BoostIconView = boost;
            var card = UiPart<BravoNor.ScheduledEvents.ScheduledEventRewardView>(screen.gameObject, "Card");
            card.RewardAnimator = card.gameObject.AddComponent<Animator>();
            card.PopInAnim = "PopIn";
            card.DisplayAnim = "Display";
            card.CollectAnim = "Collect";
            card.gameObject.AddComponent<TriggeredAnimation>().On(card.DisplayAnim, "", nameof(card.AnimCallback_DisplayDone)).On(card.CollectAnim, "", nameof(card.AnimCallback_CollectDone));
            card.OverlayCanvas = canvas;
            card.BarToDisplayTargetLocation = Child<RectTransform>(screen.gameObject, "Middle");
            card.DisplayToCollectTargetLocation = Child<RectTransform>(screen.gameObject, "Collected");
            screen.ScheduledEventRewardView = card;
            return points;
        }
    }

    // An animator controller, an asset of the prefab that the engine stand-in's animators do not
    // play: once one of its triggers is set, or a bool it follows takes the value that leads to
    // another state, the animation plays, calling the animation events it holds on the animator's
    // object, and reaches its state (if it names one), which the controller's state behaviour
    // reports to the listener of the animator's states as entered, or as left for a state the
    // animation leaves through.
    public class TriggeredAnimation : MonoBehaviour
    {
        [System.Serializable]
        public class Transition
        {
            public string Parameter;
            public bool IsBool;
            public bool Value;
            public List<string> Events = new List<string>();
            public string State;
            public bool Left;
        }

        public List<Transition> Transitions = new List<Transition>();

        // The animation a trigger starts.
        public TriggeredAnimation On(string trigger, string state, params string[] events)
        {
            Transitions.Add(new Transition { Parameter = trigger, State = state, Events = new List<string>(events) });
            return this;
        }

        // The animation a trigger starts, which leaves through its state.
        public TriggeredAnimation Leaving(string trigger, string state)
        {
            Transitions.Add(new Transition { Parameter = trigger, State = state, Left = true });
            return this;
        }

        // The state a bool's value leads to.
        public TriggeredAnimation While(string parameter, bool value, string state)
        {
            Transitions.Add(new Transition { Parameter = parameter, IsBool = true, Value = value, State = state });
            return this;
        }

        public void Update()
        {
            var animator = GetComponent<Animator>();
            foreach (Transition transition in Transitions)
            {
                if (transition.IsBool ? animator.GetBool(transition.Parameter) != transition.Value || animator.GetCurrentAnimatorStateInfo(0).IsName(transition.State) : !animator.GetBool(transition.Parameter)) continue;
                if (!transition.IsBool) animator.ResetTrigger(transition.Parameter);
                foreach (string animationEvent in transition.Events) SendMessage(animationEvent);
                if (transition.State == "") continue;
                animator.Play(transition.State);
                var listener = GetComponent<StateMachineBehaviourListener>();
                if (transition.Left) listener.OnExitState(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
                else listener.OnEnterState(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
            }
        }
    }
}
