/*
 * Mediator that fills the versus screen when SetupVersusScreenSignal fires. It locks input on the
 * top screen, plays the load sound, loads and attaches both hero models with their localized
 * names, and sends sound events for the chosen heroes and board. In PvP it also replaces the hero
 * names with player names and attaches a profile widget for each side. A later
 * OpponentNameUpdatedSignal only rewrites the opponent's player name. Both listeners stay active
 * from OnRegister until OnRemove.
 */
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BravoNor.VersusScreen
{
    public class VersusScreenViewMediator : Mediator
    {
        public const string VERSUS_HERO_PREFAB = "Prefabs/VersusHeroes";
        public const string PROFILE_WIDGET_PREFAB = "Prefabs/UI/PvpProfileWidget";
        public const string SCREEN_LOADED_SOUND = "Play_ScreenLoaded_VersusScreen";

        [Inject]
        public VersusScreenView View { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public GameConfig GameConfig { private get; set; }
        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }
        [Inject]
        public PlayerSelectionSoundEffectSender PlayerSelectionSoundSender { private get; set; }
        [Inject]
        public SetupVersusScreenSignal InitSignal { private get; set; }
        [Inject]
        public GenericSoundSignal GenericSoundSignal { private get; set; }
        [Inject]
        public CurrentNodeConfigGrabber CurrentNodeConfigGrabber { private get; set; }
        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }
        [Inject]
        public OpponentNameUpdatedSignal OpponentNameUpdatedSignal { private get; set; }
        [Inject]
        public PvpModel PvpModel { private get; set; }
        [Inject]
        public MatchType MatchType { private get; set; }
        [Inject]
        public PvpDataService PvpDataService { private get; set; }
        [Inject]
        public PvpRankViewDataProvider PvpRankViewDataProvider { private get; set; }

        /// <summary>
        /// Listeners are added here and removed in OnRemove, so signals dispatched after the
        /// mediator is removed don't reach a destroyed view.
        /// </summary>
        public override void OnRegister ()
        {
            InitSignal.AddListener (SetupVersusViewForCurrentConfig);
            OpponentNameUpdatedSignal.AddListener (SetOpponentPlayerName);
        }

        public override void OnRemove ()
        {
            InitSignal.RemoveListener (SetupVersusViewForCurrentConfig);
            OpponentNameUpdatedSignal.RemoveListener (SetOpponentPlayerName);
        }

        /// <summary>
        /// Step order matters: SetHeroPreview writes the hero names first, and in PvP
        /// SetupPlayerNames clears them afterwards. Reversing the two would leave the hero names
        /// showing.
        /// </summary>
        private void SetupVersusViewForCurrentConfig ()
        {
            ScreenLoader.DisableInteractionOnTopScreen ();
            GenericSoundSignal.Dispatch (new GenericSoundData (SCREEN_LOADED_SOUND));
            string playerHeroId = GameConfig.PlayerSelectionData.HeroId;
            FactionType playerSelectionFaction = GameConfig.PlayerSelectionData.Faction;
            SetHeroPreview (playerSelectionFaction, playerHeroId);
            // The progression node id is sent as the player character prefab name in the sound
            // events.
            string playerCharacterPrefabName = GameConfig.ProgressionNode.NodeId;
            string opponentHeroId = GameConfig.OpponentSelectionData.HeroId;
            // The opponent always gets the side opposite the player. OpponentSelectionData.Faction
            // is not read.
            FactionType opponentFaction = GetOpposingFaction (playerSelectionFaction);
            SetHeroPreview (opponentFaction, opponentHeroId);
            NodeConfig nodeConfig = CurrentNodeConfigGrabber.GrabCurrentConfig ();
            // The board name is chosen by the player's faction; for example, a Plants player gets
            // BoardConfig.PlantsBoardName.
            string battleSceneName = playerSelectionFaction == FactionType.Plants ? nodeConfig.BoardConfig.PlantsBoardName : nodeConfig.BoardConfig.ZombiesBoardName;
            PlayerSelectionSoundSender.SendPlayerSelectionSoundEvents (playerHeroId,
                                                                       opponentHeroId,
                                                                       playerCharacterPrefabName,
                                                                       playerSelectionFaction,
                                                                       battleSceneName);
            if (ShouldShowPlayerNames ()) {
                SetupPlayerNames ();
            }
            if (ShouldShowAvatars ()) {
                SetupPlayerAvatars ();
            }
        }

        private bool ShouldShowPlayerNames ()
        {
            return MatchType.IsPvp ();
        }

        private bool ShouldShowAvatars ()
        {
            return MatchType.IsPvp ();
        }

        /// <summary>
        /// Unlike names and avatars, which show in any PvP match, rank is shown only in ranked PvP
        /// mode.
        /// </summary>
        private bool ShouldShowRankInformation ()
        {
            return MatchType.IsPvp () && (PvpModel.Mode == PvpMode.Ranked);
        }

        /// <summary>
        /// Both hero name labels are emptied so that only the player names remain in PvP.
        /// </summary>
        private void SetupPlayerNames ()
        {
            FactionType playerFaction = GameConfig.PlayerSelectionData.Faction;
            FactionType opponentFaction = GetOpposingFaction (playerFaction);
            View.SetHeroName (playerFaction, string.Empty);
            View.SetHeroName (opponentFaction, string.Empty);
            View.SetPlayerName (playerFaction, GameConfig.PlayerSelectionData.PlayerName);
            View.SetPlayerName (opponentFaction, GameConfig.OpponentSelectionData.PlayerName);
        }

        private void SetupPlayerAvatars ()
        {
            FactionType playerFaction = GameConfig.PlayerSelectionData.Faction;
            FactionType opponentFaction = GetOpposingFaction (playerFaction);
            SetProfileIcons (playerFaction, opponentFaction);
        }

        /// <summary>
        /// Only Plants maps to Zombies; every other value maps to Plants.
        /// </summary>
        private FactionType GetOpposingFaction (FactionType faction)
        {
            return faction == FactionType.Plants ? FactionType.Zombies : FactionType.Plants;
        }

        private void SetHeroPreview (FactionType forFaction, string heroId)
        {
            // The prefab is loaded from the resource path "Prefabs/VersusHeroes/<heroId>". If
            // nothing loads, that side gets neither a model nor a name.
            string versusHeroPrefabPath = VERSUS_HERO_PREFAB + "/" + heroId;
            GameObject versusHeroPrefab = ResourceInstantiator.InstantiatePrefabWithoutContextAdd (versusHeroPrefabPath);
            if (versusHeroPrefab != null) {
                string locKey = HeroTextConstants.GetNameLocKey (heroId);
                string localizedHeroName = LocalizationMapper.TranslateString (locKey);
                View.SetAttachedHeroPrefab (forFaction, versusHeroPrefab);
                View.SetHeroName (forFaction, localizedHeroName);
            }
        }

        private void SetProfileIcons (FactionType playerHeroFaction, FactionType opponentHeroFaction)
        {
            // The local player's rank comes from the PvP data service, while the opponent's comes
            // from the PvP model.
            int playerRank = PvpDataService.GetPvpData ().rank;
            int opponentRank = PvpModel.OpponentRank;
            SetProfileIcon (playerHeroFaction, playerRank);
            SetProfileIcon (opponentHeroFaction, opponentRank);
        }

        private void SetProfileIcon (FactionType forFaction, int rank)
        {
            GameObject profileWidgetPrefab = ResourceInstantiator.InstantiatePrefabWithoutContextAdd (PROFILE_WIDGET_PREFAB);
            if (profileWidgetPrefab != null) {
                // Outside ranked mode, -1 is passed in place of the rank. The icon is then set
                // separately from the real rank.
                int rankToShow = ShouldShowRankInformation () ? rank : -1;
                PvpRankProfileData pvpRankProfileData = PvpRankViewDataProvider.BuildPvpRankProfileData (rankToShow, 0);
                if (!ShouldShowRankInformation ()) {
                    pvpRankProfileData.IconForRankSprite = PvpRankViewDataProvider.GetIconForRank (rank);
                }
                // The widget prefab is expected to carry a PvpProfileView component, which
                // receives the rank data before being attached.
                PvpProfileView profileView = profileWidgetPrefab.GetComponent<PvpProfileView> ();
                profileView.SetData (pvpRankProfileData);
                View.SetAttachedProfileIcon (forFaction, profileWidgetPrefab);
            }
        }

        /// <summary>
        /// The player's faction is read again at call time, so the name lands on the side opposite
        /// the player. It is written whatever the match type.
        /// </summary>
        private void SetOpponentPlayerName ()
        {
            FactionType playerFaction = GameConfig.PlayerSelectionData.Faction;
            FactionType opponentFaction = GetOpposingFaction (playerFaction);
            View.SetPlayerName (opponentFaction, GameConfig.OpponentSelectionData.PlayerName);
        }
    }
}
