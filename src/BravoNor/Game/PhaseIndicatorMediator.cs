/*
 * Drives the phase indicator view from game phase signals. On registration it hands the view to
 * PhaseIndicatorController, subscribes one handler per signal, and reads the current node config
 * to decide whether the surprise phase is hidden; on removal it unsubscribes the same handlers.
 * Each handler maps its signal to a Turn value passed to the controller, and the main and surprise
 * phase handlers also switch the active hero. The view's SurprisesDisabled flag is shared state:
 * it is set from config, flipped by EnableSurprisePhaseSignal, and read before reacting to the
 * surprise phase.
 */
using BravoNor.Core.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    public class PhaseIndicatorMediator : NotifyUiMediator
    {
        [Inject]
        public PhaseIndicatorViewComponent View { private get; set; }

        [Inject]
        public PhaseIndicatorController PhaseIndicatorController { private get; set; }

        [Inject]
        public DrawHandStartSignal DrawHandStartSignal { private get; set; }

        [Inject]
        public MulliganPhaseStartSignal MulliganPhaseStartSignal { private get; set; }

        [Inject]
        public ZombieMainPhaseStartSignal ZombieMainPhaseStartSignal { private get; set; }

        [Inject]
        public PlantMainPhaseStartSignal PlantMainPhaseStartSignal { private get; set; }

        [Inject]
        public ZombieSurprisePhaseWantsInputSignal ZombieSurprisePhaseReallyStartedSignal { private get; set; }

        [Inject]
        public CombatPhaseStartSignal CombatPhaseStartSignal { private get; set; }

        [Inject]
        public GameWonSignal GameWonSignal { private get; set; }

        [Inject]
        public GameLostSignal GameLostSignal { private get; set; }

        [Inject]
        public EnableSurprisePhaseSignal EnableSurprisePhaseSignal { private get; set; }

        [Inject]
        public CurrentNodeConfigGrabber Graboid { private get; set; }

        /// <summary>
        /// Fires the view's entry animation trigger when the mediator is entered.
        /// </summary>
        protected override void OnEnter()
        {
            View.DoIntro();
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // Gives the controller this view, so its SetPhase and ChangeActiveHero calls reach the
            // same component this mediator updates.
            PhaseIndicatorController.View = View;
            DrawHandStartSignal.AddListener(HandleDrawHandStartRecord);
            ZombieMainPhaseStartSignal.AddListener(HandleZombieMainPhaseStart);
            MulliganPhaseStartSignal.AddListener(HandleMulliganPhaseStart);
            PlantMainPhaseStartSignal.AddListener(HandlePlantMainPhaseStart);
            ZombieSurprisePhaseReallyStartedSignal.AddListener(HandleZombieSurprisePhaseStart);
            CombatPhaseStartSignal.AddListener(HandleCombatPhaseStart);
            // A win and a loss both go to the same handler, which ignores the MatchResult and only
            // moves to the game-done phase.
            GameWonSignal.AddListener(EndOfGameSignal);
            GameLostSignal.AddListener(EndOfGameSignal);
            EnableSurprisePhaseSignal.AddListener(HandleEnableSurprisePhase);
            // The cover's starting state comes from the current node config, and a later
            // EnableSurprisePhaseSignal overrides it.
            View.SurprisesDisabled = Graboid.GrabCurrentConfig().HideSurpriseVisual;
        }

        public override void OnRemove()
        {
            base.OnRemove();
            // Every listener added in OnRegister is removed here with the same delegate. A new
            // signal subscription needs a matching line in both places, or its handler keeps
            // firing after removal.
            DrawHandStartSignal.RemoveListener(HandleDrawHandStartRecord);
            ZombieMainPhaseStartSignal.RemoveListener(HandleZombieMainPhaseStart);
            MulliganPhaseStartSignal.RemoveListener(HandleMulliganPhaseStart);
            PlantMainPhaseStartSignal.RemoveListener(HandlePlantMainPhaseStart);
            ZombieSurprisePhaseReallyStartedSignal.RemoveListener(HandleZombieSurprisePhaseStart);
            CombatPhaseStartSignal.RemoveListener(HandleCombatPhaseStart);
            GameWonSignal.RemoveListener(EndOfGameSignal);
            GameLostSignal.RemoveListener(EndOfGameSignal);
            EnableSurprisePhaseSignal.RemoveListener(HandleEnableSurprisePhase);
        }

        private void HandleDrawHandStartRecord()
        {
            // The draw-hand signal only sets the starting phase and, unlike the main phases,
            // leaves the active hero unchanged.
            PhaseIndicatorController.SetPhase(Turn.StartingPhase);
        }

        private void HandleZombieMainPhaseStart()
        {
            PhaseIndicatorController.SetPhase(Turn.ZombieMainPhase);
            PhaseIndicatorController.ChangeActiveHero(Turn.ZombieMainPhase);
        }

        private void HandleMulliganPhaseStart()
        {
            PhaseIndicatorController.SetPhase(Turn.MulliganPhase);
        }

        private void HandlePlantMainPhaseStart()
        {
            PhaseIndicatorController.SetPhase(Turn.PlantMainPhase);
            PhaseIndicatorController.ChangeActiveHero(Turn.PlantMainPhase);
        }

        /// <summary>
        /// If the signal comes in while the surprise graphic is disabled, it does nothing.
        /// </summary>
        private void HandleZombieSurprisePhaseStart()
        {
            if (!View.SurprisesDisabled)
            {
                PhaseIndicatorController.SetPhase(Turn.ZombieSurprisePhase);
                PhaseIndicatorController.ChangeActiveHero(Turn.ZombieSurprisePhase);
            }
        }

        private void HandleCombatPhaseStart()
        {
            PhaseIndicatorController.SetPhase(Turn.CombatPhase);
        }

        private void EndOfGameSignal(MatchResult result)
        {
            PhaseIndicatorController.SetPhase(Turn.GameDonePhase);
        }

        /// <summary>
        /// The signal carries whether surprises are on, so it is inverted: true hides the cover and
        /// false shows it.
        /// </summary>
        private void HandleEnableSurprisePhase(bool enableSurprises)
        {
            View.SurprisesDisabled = !enableSurprises;
        }
    }
}
