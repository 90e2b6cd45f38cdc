/*
 * Shows floating text banners for turn phases, game results and large zombie waves, driven by game
 * signals. OnRegister first creates eight text prefabs, stores them on the view, and then
 * subscribes a handler to each of seven signals. OnRemove destroys those objects and unsubscribes
 * the same handlers. The plant and zombie main-phase handlers share the view's ShowReadySetPlay
 * flag to show a one-time opening text to the local player's side. A counter, reset at each zombie
 * main phase, triggers the huge wave text when zombies entering the yard reach the view's
 * threshold.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
    public class FloatingTextViewMediator : strange.extensions.mediation.impl.Mediator
    {
        /// <summary>
        /// Counts ZombieEnteredYardSignal dispatches since the last zombie main phase start. It
        /// starts at 0 and is only compared for equality with View.NumberOfZombiesForHugeWaveText.
        /// </summary>
        private int NumZombiesPlayed;
        
        [Inject]
        public FloatingTextViewComponent View { private get; set; }
        
        [Inject]
        public FloatingTextController FloatingTextController { private get; set; }
        
        [Inject]
        public PlantMainPhaseStartSignal PlantMainPhaseStartSignal { private get; set; }
        
        [Inject]
        public ZombieMainPhaseStartSignal ZombieMainPhaseStartSignal { private get; set; }
        
        [Inject]
        public ZombieSurprisePhaseWantsInputSignal ZombieSurprisePhaseStartSignal { private get; set; }
        
        [Inject]
        public CombatPhaseStartSignal CombatPhaseStartSignal { private get; set; }
        
        [Inject]
        public GameWonSignal GameWonSignal { private get; set; }
        
        [Inject]
        public GameLostSignal GameLostSignal { private get; set; }
        
        [Inject]
        public ZombieEnteredYardSignal ZombieEnteredYardSignal { private get; set; }
        
        [Inject]
        public CurrentNodeConfigGrabber NodeGrabber { private get; set; }
        
        [Inject]
        public GameModel GameModel { private get; set; }
        
        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }
        
        [Inject]
        public ObjectLifecycleManager Destroyer { private get; set; }

        public override void OnRegister()
        {
            // The text objects are created before any listener is added, so no handler here can
            // run against unset view fields.
            InstantiateViewPrefabs();
            
            PlantMainPhaseStartSignal.AddListener(HandlePlantMainPhaseStart);
            ZombieMainPhaseStartSignal.AddListener(HandleZombieMainPhaseStart);
            ZombieSurprisePhaseStartSignal.AddListener(HandleZombieSurprisePhaseStart);
            CombatPhaseStartSignal.AddListener(HandleCombatPhaseStart);
            GameWonSignal.AddListener(HandleGameWon);
            GameLostSignal.AddListener(HandleGameLost);
            ZombieEnteredYardSignal.AddListener(HandleZombiePlayed);
            
        }

        /// <summary>
        /// Each text object is built from a prefab path held by the view, with the view's game
        /// object passed along, and is stored back on the view field that the handlers later
        /// animate.
        /// </summary>
        private void InstantiateViewPrefabs()
        {
            View.ReadySetPlayText = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(View.ReadySetPlayPrefabPath, View.GetGameObject());
            View.PlantsPlayText = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(View.PlantsPlayPrefabPath, View.GetGameObject());
            View.ZombiesPlayText = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(View.ZombiesPlayPrefabPath, View.GetGameObject());
            View.ZombieTricksText = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(View.ZombieTricksPrefabPath, View.GetGameObject());
            View.FightText = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(View.FightPrefabPath, View.GetGameObject());
            View.PlantsWinText = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(View.PlantsWinPrefabPath, View.GetGameObject());
            View.ZombiesWinText = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(View.ZombiesWinPrefabPath, View.GetGameObject());
            View.HugeWaveText = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(View.HugeWavePrefabPath, View.GetGameObject());
        }
        
        /// <summary>
        /// This undoes OnRegister: the eight text objects are destroyed, and the seven listeners
        /// are removed using the same handler methods that were added.
        /// </summary>
        public override void OnRemove()
        {
            DestroyViewPrefabs();
            
            PlantMainPhaseStartSignal.RemoveListener(HandlePlantMainPhaseStart);
            ZombieMainPhaseStartSignal.RemoveListener(HandleZombieMainPhaseStart);
            ZombieSurprisePhaseStartSignal.RemoveListener(HandleZombieSurprisePhaseStart);
            CombatPhaseStartSignal.RemoveListener(HandleCombatPhaseStart);
            GameWonSignal.RemoveListener(HandleGameWon);
            GameLostSignal.RemoveListener(HandleGameLost);
            ZombieEnteredYardSignal.RemoveListener(HandleZombiePlayed);
        }
        
        private void DestroyViewPrefabs()
        {
            Destroyer.Destroy(View.ReadySetPlayText);
            Destroyer.Destroy(View.PlantsPlayText);
            Destroyer.Destroy(View.ZombiesPlayText);
            Destroyer.Destroy(View.ZombieTricksText);
            Destroyer.Destroy(View.FightText);
            Destroyer.Destroy(View.PlantsWinText);
            Destroyer.Destroy(View.ZombiesWinText);
            Destroyer.Destroy(View.HugeWaveText);
        }

        private void HandlePlantMainPhaseStart()
        {
            // The opening text needs all three conditions: the local player is plants, the view
            // flag is still set, and the current node config enables it. Clearing the flag
            // afterwards makes later plant phases fall through to the plants play text.
            if (GameModel.IsLocalPlayerPlants() && View.ShowReadySetPlay && NodeGrabber.GrabCurrentConfig().EnableReadySetPlant)
            {
                FloatingTextController.CreateTextAnimation(View.ReadySetPlayText, true);
                View.ShowReadySetPlay = false;
            }
            else
            {
                FloatingTextController.CreateTextAnimation(View.PlantsPlayText, false);
            }
        }

        private void HandleZombieMainPhaseStart()
        {
            // Resetting here makes huge wave counting restart with each zombie main phase.
            NumZombiesPlayed = 0;
            // This mirrors the plant handler for a local zombie player. Because the local side is
            // fixed, only one of the two handlers can pass this test, and it shares the same flag.
            if (!GameModel.IsLocalPlayerPlants() && View.ShowReadySetPlay && NodeGrabber.GrabCurrentConfig().EnableReadySetPlant)
            {
                FloatingTextController.CreateTextAnimation(View.ReadySetPlayText, true);
                View.ShowReadySetPlay = false;
            }
            else
            {
                FloatingTextController.CreateTextAnimation(View.ZombiesPlayText, false);
            }
        }

        private void HandleZombieSurprisePhaseStart()
        {
            FloatingTextController.CreateTextAnimation(View.ZombieTricksText, false);
        }

        private void HandleCombatPhaseStart()
        {
            FloatingTextController.CreateTextAnimation(View.FightText, false);
        }

        private void HandleGameWon(MatchResult result)
        {
            // Winning shows the local faction's win text, and HandleGameLost shows the other
            // faction's. The choice depends only on the local faction.
            FloatingTextController.CreateTextAnimation(GameModel.IsLocalPlayerPlants() ? View.PlantsWinText : View.ZombiesWinText, true);
        }
        
        private void HandleGameLost(MatchResult result)
        {
            FloatingTextController.CreateTextAnimation(GameModel.IsLocalPlayerPlants() ? View.ZombiesWinText : View.PlantsWinText, true);
        }
        
        private void HandleZombiePlayed()
        {
            // The counter is incremented before the comparison, so the first zombie makes it 1.
            // With a threshold of 3, the text shows on the third zombie and not on the fourth or
            // later ones. The count only resets at the next zombie main phase.
            NumZombiesPlayed++;
            if (NumZombiesPlayed == View.NumberOfZombiesForHugeWaveText)
            {
                FloatingTextController.CreateTextAnimation(View.HugeWaveText, true);
            }
        }

    }
}
