using BravoNor.Common;
using BravoNor.Matchmaking;
using BravoNor.PVP;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Launcher
{
    // The online PvP flow's prefabs: the first-time intro, the mode select screen (its modes, its
    // rank widget, its faction choice with the deck panel), the matchmaking screen with its dialogs,
    // the versus screen, the PvP game screen and the game UI, and the game over flow's won and lost
    // and star rewards screens.
    public static partial class Prefabs
    {
        static partial void DeclarePvp()
        {
            EngineLoop.PrefabContents[ShowPvpCommand.MODE_SELECT_PREFAB_PATH] = HoldModeSelect;
            EngineLoop.PrefabContents[ShowMatchmakingCommand.MATCHMAKING_PREFAB_PATH] = HoldMatchmaking;
            // The versus screen, the transition from the mode select (and the campaign screens) to the
            // game: its view, with the points the heroes and the players' rank profiles attach to and
            // the heroes' and players' names.
            EngineLoop.PrefabContents["Prefabs/UI/VersusScreen"] = prefab =>
            {
                var versus = prefab.AddComponent<BravoNor.VersusScreen.VersusScreenView>();
                versus.PlantHeroAttachPoint = Child<RectTransform>(prefab, "PlantHero").gameObject;
                versus.ZombieHeroAttachPoint = Child<RectTransform>(prefab, "ZombieHero").gameObject;
                versus.PlantProfileAttachPoint = Child<RectTransform>(prefab, "PlantProfile").gameObject;
                versus.ZombieProfileAttachPoint = Child<RectTransform>(prefab, "ZombieProfile").gameObject;
                versus.PlantHeroName = Child<Text>(prefab, "PlantHeroName");
                versus.ZombieHeroName = Child<Text>(prefab, "ZombieHeroName");
                versus.PlantPlayerName = Child<Text>(prefab, "PlantPlayerName");
                versus.ZombiePlayerName = Child<Text>(prefab, "ZombiePlayerName");
            };
            // The first-time PvP intro over the mode select screen: its view, with the animator it drives.
            EngineLoop.PrefabContents[PvpIntroScreenLauncher.PREFAB_PATH] = prefab =>
            {
                var intro = prefab.AddComponent<PvpIntroScreenView>();
                intro.Animator = prefab.AddComponent<Animator>();
                intro.EnterTrigger = "EnterTrigger";
                intro.ExitTrigger = "ExitTrigger";
                intro.PlayIntroAnimationKey = "PlayIntroAnimation";
            };
            // The game over flow's won and lost screens of each faction (PvE and PvP,
            // ShowGameWonLossScreenCommand): the view of the winning hero's portrait, which
            // GameOverLoadableScreen sets, and the view that reports the screen's end once its animation
            // finishes, with its animator and the listener of the animator's states.
            foreach (string screen in new[] { ScreenName.PVE_YOU_WON, ScreenName.PVE_YOU_LOST })
                foreach (BravoNor.Engine.FactionType faction in new[] { BravoNor.Engine.FactionType.Plants, BravoNor.Engine.FactionType.Zombies })
                    EngineLoop.PrefabContents["Prefabs/UI/GameOver/" + screen + faction] = prefab =>
                    {
                        prefab.AddComponent<BravoNor.GameOver.GameOverScreenView>().HeroSprite = Child<SpriteRenderer>(prefab, "Hero");
                        var result = prefab.AddComponent<BravoNor.GameOver.YouWonScreenView>();
                        result.Animator = prefab.AddComponent<Animator>();
                        result.StateMachineBehaviourListener = prefab.AddComponent<StateMachineBehaviourListener>();
                    };
            // The ranked game over's star rewards screen: its view, which shows the stars won or lost.
            EngineLoop.PrefabContents["Prefabs/UI/" + ScreenName.STAR_REWARDS] = prefab => prefab.AddComponent<BravoNor.GameOver.StarRewardsScreenView>();
            // The PvP game screen's prefab (PVPScreenBuilder) holds the game's root, whose context plays
            // the match through the multiplayer client; the game UI prefab the game view and board.
            EngineLoop.PrefabContents[PvpGamePrefab] = prefab => prefab.AddComponent<BravoNor.Game.PvPGameRoot>();
            EngineLoop.PrefabContents[BravoNor.Game.InitializeGameViewCommand.GAME_UI_PREFAB_PATH] = AutomatedGame.HoldBoard;
            // The rank widget's profile prefab: the rank's star, frame and icon.
            EngineLoop.PrefabContents[RankProfilePrefab] = prefab =>
            {
                var profile = prefab.AddComponent<PvpProfileView>();
                profile.StarView = RankStar(prefab, "Star");
                profile.Frame = Child<Image>(prefab, "Frame");
                profile.Icon = Child<Image>(prefab, "Icon");
            };
        }

        private const string PvpGamePrefab = "Prefabs/UI/Game/PVPGame";

        // The rank profile prefab (the rank widgets' and the versus screen's).
        private const string RankProfilePrefab = BravoNor.VersusScreen.VersusScreenViewMediator.PROFILE_WIDGET_PREFAB;

        // The mode select screen (PvpModeSelectScreen sets up its PvpModeSelectView): the mode
        // buttons and hint, the casual and ranked panels with their play buttons, the rank widget
        // and the faction choice, each with the animator the views drive.
        private static void HoldModeSelect(GameObject prefab)
        {
            var select = prefab.AddComponent<PvpModeSelectView>();
            select.NavigationView = Child<PvpModeNavigationView>(prefab, "Navigation");
            select.NavigationView.CasualButton = Animated<Button>(prefab, "CasualButton");
            select.NavigationView.RankedButton = Animated<Button>(prefab, "RankedButton");
            select.NavigationView.ChooseModeHint = Animated<ChooseModeHint>(prefab, "ChooseModeHint");
            select.CasualView = ModeView(prefab, "Casual", BravoNor.Engine.PvpMode.Casual);
            select.RankedView = ModeView(prefab, "Ranked", BravoNor.Engine.PvpMode.Ranked);
            select.RankWidget = HoldRankWidget(prefab);
            var factions = Animated<PvpFactionSelectView>(prefab, "FactionSelect");
            factions.PlantButton = Animated<Button>(prefab, "PlantButton");
            factions.ZombieButton = Animated<Button>(prefab, "ZombieButton");
            factions.DeckSelectionPanel = HoldDeckSelectionPanel(factions.gameObject);
            select.FactionSelectView = factions;
        }

        // A rank widget: the profile prefab it instantiates, and its progress and top tier views.
        private static PvpRankWidgetView HoldRankWidget(GameObject parent)
        {
            var widget = Child<PvpRankWidgetView>(parent, "RankWidget");
            GameObject holder = widget.gameObject;
            widget.ProfileViewPrefab = Resources.Load<GameObject>(RankProfilePrefab);
            widget.ProfileViewParent = Child<RectTransform>(holder, "Profile");
            var progress = Child<PvpRankProgressView>(holder, "Progress");
            progress.StarView = RankStar(progress.gameObject, "Star");
            progress.TierNameText = Child<TextMeshProUGUI>(progress.gameObject, "TierName");
            progress.StarProgressText = Child<TextMeshProUGUI>(progress.gameObject, "StarProgress");
            progress.BarMask = Child<RectTransform>(progress.gameObject, "Bar");
            progress.StarBarMask = Child<RectTransform>(progress.gameObject, "StarBar");
            progress.LossBarMask = Child<RectTransform>(progress.gameObject, "LossBar");
            widget.ProgressView = progress;
            var top = Child<PvpMaxTierView>(holder, "MaxTier");
            top.Star = RankStar(top.gameObject, "Star");
            top.TierText = Child<TextMeshProUGUI>(top.gameObject, "Tier");
            widget.MaxTierView = top;
            return widget;
        }

        private static PvpRankStarView RankStar(GameObject parent, string name)
        {
            var star = Child<PvpRankStarView>(parent, name);
            star.RankText = Child<TextMeshProUGUI>(star.gameObject, "Rank");
            star.Star = Child<Image>(star.gameObject, "Star");
            return star;
        }

        private static PvpModeView ModeView(GameObject parent, string name, BravoNor.Engine.PvpMode mode)
        {
            var view = Animated<PvpModeView>(parent, name);
            view.Mode = mode;
            view.PlayButton = Child<Button>(view.gameObject, "PlayButton");
            return view;
        }

        // A child holding the component and the animator it drives.
        private static T Animated<T>(GameObject parent, string name) where T : Component
        {
            var animator = Child<Animator>(parent, name);
            return animator.gameObject.AddComponent<T>();
        }

        // The matchmaking screen: its view, the background and the searching, error and join
        // dialogs, each with its animator and the listener of its animator's states.
        private static void HoldMatchmaking(GameObject prefab)
        {
            var matchmaking = prefab.AddComponent<MatchmakingView>();
            matchmaking.Background = Animated<MatchmakingBackground>(prefab, "Background");
            matchmaking.SearchingDialog = Dialog(prefab, "SearchingDialog");
            matchmaking.ErrorDialog = Dialog(prefab, "ErrorDialog");
            matchmaking.JoinMatchDialog = Dialog(prefab, "JoinMatchDialog");
        }

        private static GameDialogView Dialog(GameObject parent, string name)
        {
            var dialog = Animated<StateMachineBehaviourListener>(parent, name).gameObject.AddComponent<GameDialogView>();
            dialog.gameObject.AddComponent<DialogAnimation>();
            dialog.Label = Child<TextMeshProUGUI>(dialog.gameObject, "Label");
            return dialog;
        }
    }

    // A dialog's animator controller, an asset of the prefab that the engine stand-in's animators do
    // not play: once the dialog is shown and then told to close (its IsActive bool off), its outro
    // plays and leaves through the exit state, which the controller's state behaviour reports to the
    // dialog's state listener.
    public class DialogAnimation : MonoBehaviour
    {
        private bool Shown;

        public void Update()
        {
            var animator = GetComponent<Animator>();
            bool active = animator.GetBool(AnimatorParameters.IsActiveBool.Id);
            if (Shown && !active)
            {
                animator.Play(AnimatorStates.ExitState.Id);
                GetComponent<StateMachineBehaviourListener>().OnExitState(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
            }
            Shown = active;
        }
    }
}
