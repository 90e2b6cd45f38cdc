/*
 * Drives the local player's end-turn button from game signals through a state machine. Input-state
 * changes, forced ends and interrupting phases send events straight into the machine. Main-phase,
 * surprise-phase and resume signals instead queue an animation that carries the machine and view
 * and later sends the playable or no-playable event. The machine is built in OnRegister, and the
 * builder is given this mediator as its EndTurnButtonHandler, so the public methods SetDone,
 * DisableButtonTemporarily, SetOptionalEarlyEnd, DispatchTriedToEndTurnSignal and EndTurn are what
 * it has to work with. A press counts only during the local player's play-card phase. A tutorial
 * rule can turn that press into a tried-to-end signal instead of a turn end.
 */
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using GameModel = BravoNor.Core.Utilities.GameModel;

namespace BravoNor.Game
{
  public class EndTurnButtonViewMediator : Mediator, EndTurnButtonHandler
  {
    /// <summary>
    /// Starts as an empty machine and is replaced by the built one in OnRegister, so any event sent
    /// before registration reaches a machine with no configured transitions.
    /// </summary>
    GenericStateMachine<EndTurnStates, EndTurnEvents>
        SafetyMachine = new GenericStateMachine<EndTurnStates, EndTurnEvents>();

    [Inject] public GameInputStateChangedSignal InputStateChangedSignal { private get; set; }
    [Inject] public GameFacadeDecider GameFacadeDecider { private get; set; }
    [Inject] public VisualTurnPhaseModel VisualTurnPhaseModel { private get; set; }
    [Inject] public PlayCache PlayCache { private get; set; }
    [Inject] public GameModel GameModel { private get; set; }
    [Inject] public CurrentNodeConfigGrabber Graboid { private get; set; }
    [Inject] public GenericSoundSignal SoundSignal { private get; set; }

    [Inject] public EffectAnimationFactory EffectAnimationFactory  { private get; set; }

    [Inject] public EffectAnimationQueue EffectAnimationQueue { private get; set; }

    [Inject] public ZombieMainPhaseStartSignal OnZombieMainPhaseStartSignal { private get; set; }
    [Inject] public PlantMainPhaseStartSignal OnPlantMainPhaseStartSignal { private get; set; }
    [Inject] public ZombieSurprisePhaseWantsInputSignal OnZombieSurprisePhaseReallyStartedSignal { private get; set; }
    [Inject] public PhaseResumeSignal PhaseResumeSignal { private get; set; }
    [Inject] public ChooseTargetPhaseStartSignal ChooseTargetPhaseStartSignal { private get; set; }
    [Inject] public PlaySuperblockPhaseStartSignal PlaySuperblockPhaseStartSignal { private get; set; }

    [Inject] public EndTurnButtonMachineBuilder MachineBuilder { private get; set; }
    [Inject] public EndTurnButtonView ButtonView { private get; set; }

    [Inject] public TriedToEndTurnSignal TriedToEndTurnSignal { private get; set; }
    [Inject] public TurnForcedToEndSignal TurnForcedToEndSignal { private get; set; }
    [Inject] public FTUEMessageTracker FTUEMessageTracker { private get; set; }

    public override void OnRegister()
    {
      InputStateChangedSignal.AddListener(InputStateChanged);
      OnZombieMainPhaseStartSignal.AddListener(ZombieMain);
      OnPlantMainPhaseStartSignal.AddListener(PlantMain);
      OnZombieSurprisePhaseReallyStartedSignal.AddListener(ZombieSurprise);
      ChooseTargetPhaseStartSignal.AddListener(ChooseTargetStart);
      PlaySuperblockPhaseStartSignal.AddListener(SuperblockStart);
      PhaseResumeSignal.AddListener(ReturnToRegularPhase);

      ButtonView.EndTurnButtonSignal.AddListener(EndTurnButtonPressed);
      ButtonView.EndTurnButtonUpSignal.AddListener(EndTurnButtonReleased);
      TurnForcedToEndSignal.AddListener(HandleTurnForcedToEnd);

      // Built after every listener is attached. It receives this mediator as its handler, so
      // transitions can act on the view and queue through the methods below.
      SafetyMachine = MachineBuilder.BuildStateMachine(this);
    }

    /// <summary>
    /// Removes exactly the listeners added in OnRegister, so signals raised after removal no longer
    /// reach this mediator or its machine.
    /// </summary>
    public override void OnRemove()
    {
      InputStateChangedSignal.RemoveListener(InputStateChanged);
      OnZombieMainPhaseStartSignal.RemoveListener(ZombieMain);
      OnPlantMainPhaseStartSignal.RemoveListener(PlantMain);
      OnZombieSurprisePhaseReallyStartedSignal.RemoveListener(ZombieSurprise);
      ChooseTargetPhaseStartSignal.RemoveListener(ChooseTargetStart);
      PlaySuperblockPhaseStartSignal.RemoveListener(SuperblockStart);
      PhaseResumeSignal.RemoveListener(ReturnToRegularPhase);

      ButtonView.EndTurnButtonSignal.RemoveListener(EndTurnButtonPressed);
      ButtonView.EndTurnButtonUpSignal.RemoveListener(EndTurnButtonReleased);
      TurnForcedToEndSignal.RemoveListener(HandleTurnForcedToEnd);
    }

    private void EndTurnButtonPressed()
    {
      // The touch-down sound plays on every press, including presses that are then ignored because
      // the core game state does not apply.
      SoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Game_DoneButton_TouchDown"));
      if (DoesButtonCareAboutCurrentCoreGameState())
      {
        // When the tutorial node still demands cards be played, the press becomes a tried-to-end
        // signal and the machine never sees TurnEnded.
        if (FTUEWantsYouToStop())
        {
          DispatchTriedToEndTurnSignal();
        }
        else
        {
          SafetyMachine.Event(EndTurnEvents.TurnEnded);
        }
      }
    }

    /// <summary>
    /// True only when the current node config sets MustPlayAllPlayableCards and at least one
    /// playable card is not a super power. A hand with only super powers does not block ending the
    /// turn.
    /// </summary>
    private bool FTUEWantsYouToStop()
    {
      bool mustPlayAllPlayableCards = Graboid.GrabCurrentConfig().MustPlayAllPlayableCards;
      return mustPlayAllPlayableCards && HasFTUEPlayableCards();
    }

    private void EndTurnButtonReleased()
    {
      SoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Game_DoneButton_TouchUp"));
    }

    /// <summary>
    /// Returns on the first playable card that is not a super power. An empty playable list, or one
    /// with only super powers, gives false.
    /// </summary>
    private bool HasFTUEPlayableCards()
    {
      GameFacade gameFacade = GameFacadeDecider.GetGameFacade();
      List<int> playCardList = PlayCache.GetPlayableCards();
      foreach (int cardId in playCardList)
      {
        if (!gameFacade.IsSuperPower(cardId))
        {
          return true;
        }
      }
      return false;
    }

    public void SetDone()
    {
      ButtonView.SetDone();
    }

    /// <summary>
    /// Calls the same view method as EndTurn, but without the sound or the queued end-turn
    /// animation.
    /// </summary>
    public void DisableButtonTemporarily()
    {
      ButtonView.EndTurn();
    }

    public void SetOptionalEarlyEnd()
    {
      ButtonView.SetOptionalEarlyEnd();
    }

    /// <summary>
    /// Nothing is dispatched while any tracked tutorial message is visible, so presses during a
    /// shown message produce no new tried-to-end signal.
    /// </summary>
    public void DispatchTriedToEndTurnSignal()
    {
      if(!FTUEMessageTracker.AreAnyMessagesVisible())
      {
        TriedToEndTurnSignal.Dispatch();
      }
    }

    /// <summary>
    /// The view and sound react at once. The play type is read from the facade now, but
    /// EndTurnSignal itself only fires when the effect queue reaches the animation, after whatever
    /// was queued before it.
    /// </summary>
    public void EndTurn()
    {
      ButtonView.EndTurn();
      SoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Game_DoneButton_TouchClick"));
      EndTurnEffectAnimation effectAnimation = EffectAnimationFactory.CreateEffectAnimation<EndTurnEffectAnimation>();
      GameFacade gameFacade = GameFacadeDecider.GetGameFacade();
      effectAnimation.Type = gameFacade.GetCurrentEndTurnPlayType();
      EffectAnimationQueue.AddAnimation(effectAnimation);
    }

    /// <summary>
    /// Checks the visual turn model, which may lag the core state: it must be the local player's
    /// phase and not a sub-turn.
    /// </summary>
    private bool DoesButtonVisuallyCareAboutCurrentPhase()
    {
      return VisualTurnPhaseModel.IsLocalPlayerPhaseCurrently() && !(VisualTurnPhaseModel.IsInSubTurn());
    }

    /// <summary>
    /// Checks the core game facade: it must be the play-card phase and the turn must belong to the
    /// local player id.
    /// </summary>
    private bool DoesButtonCareAboutCurrentCoreGameState()
    {
      GameFacade gameFacade = GameFacadeDecider.GetGameFacade();
      return gameFacade.IsPlayCardPhase() && gameFacade.IsPlayerTurn(GameModel.LocalPlayerId);
    }

    /// <summary>
    /// NotAccepted always disables the button. Any other state refreshes it only when both the
    /// visual and the core checks pass. For example, input accepted during the opponent's turn
    /// sends no event at all.
    /// </summary>
    public void InputStateChanged(GameInputState newState)
    {
      if(newState == GameInputState.NotAccepted)
      {
        SafetyMachine.Event(EndTurnEvents.DisableInput);
      }
      else if(DoesButtonVisuallyCareAboutCurrentPhase() && DoesButtonCareAboutCurrentCoreGameState())
      {
        // Picks between the two events by whether the play cache reports any playable card,
        // including super powers.
        if (PlayCache.HasPlayableCards())
        {
          SafetyMachine.Event(EndTurnEvents.CardsPlayable);
        }
        else
        {
          SafetyMachine.Event(EndTurnEvents.NoCardsPlayable);
        }
      }
    }

    /// <summary>
    /// The zombie main phase matters only to a local zombie player, and the plant main phase only
    /// to a local plant player. Both use the MainPhase sprite.
    /// </summary>
    public void ZombieMain()
    {
      if (!GameModel.IsLocalPlayerPlants())
      {
        AddButtonEnableEffectAnimation(EndTurnSpriteStates.MainPhase, EndTurnEvents.CardsPlayable, EndTurnEvents.NoCardsPlayable);
      }
    }

    public void PlantMain()
    {
      if (GameModel.IsLocalPlayerPlants())
      {
        AddButtonEnableEffectAnimation(EndTurnSpriteStates.MainPhase, EndTurnEvents.CardsPlayable, EndTurnEvents.NoCardsPlayable);
      }
    }

    /// <summary>
    /// The surprise phase is handled only for the zombie side and shows the TricksPhase sprite.
    /// </summary>
    public void ZombieSurprise()
    {
      if (!GameModel.IsLocalPlayerPlants())
      {
        AddButtonEnableEffectAnimation(EndTurnSpriteStates.TricksPhase, EndTurnEvents.CardsPlayable, EndTurnEvents.NoCardsPlayable);
      }
    }

    /// <summary>
    /// Target choosing and superblock play both interrupt the turn with the same event.
    /// ReturnToRegularPhase later resumes the button.
    /// </summary>
    public void ChooseTargetStart()
    {
      SafetyMachine.Event(EndTurnEvents.TurnInterruptedByOtherPhase);
    }

    public void SuperblockStart()
    {
      SafetyMachine.Event(EndTurnEvents.TurnInterruptedByOtherPhase);
    }

    public void ReturnToRegularPhase()
    {
      if (DoesButtonVisuallyCareAboutCurrentPhase())
      {
        // Keeps the current sprite and uses the resume events, so the machine can tell a return
        // from an interrupt apart from a fresh phase start.
        AddButtonEnableEffectAnimation(EndTurnSpriteStates.KeepOldValue, EndTurnEvents.ResumeOptionalEarlyEnd, EndTurnEvents.ResumeDone);
      }
    }

    /// <summary>
    /// Queues an animation that carries the machine, view, sprite state and the two events to
    /// choose between. The button's press signal is registered as its canceller.
    /// </summary>
    private void AddButtonEnableEffectAnimation(EndTurnSpriteStates spriteState,
      EndTurnEvents playableCardsEvent, EndTurnEvents noPlayableCardsEvent)
    {
      ActivateEndButtonEffectAnimation effectAnimation = EffectAnimationFactory.CreateEffectAnimation<ActivateEndButtonEffectAnimation>();
      effectAnimation.SetupCanceller(ButtonView.EndTurnButtonSignal);
      effectAnimation.SafetyMachine = SafetyMachine;
      effectAnimation.View = ButtonView;
      effectAnimation.SpriteState = spriteState;
      effectAnimation.PlayableCardsEvent = playableCardsEvent;
      effectAnimation.NoPlayableCardsEvent = noPlayableCardsEvent;
      EffectAnimationQueue.AddAnimation(effectAnimation);
    }

    private void HandleTurnForcedToEnd()
    {
      // A forced end goes straight to the machine without the core-state or tutorial checks that a
      // press goes through.
      SafetyMachine.Event(EndTurnEvents.ForceEndTurn);
    }

  }

}
