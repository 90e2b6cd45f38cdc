/*
 * Picks the sound event parameters builder for an effect animation by checking its runtime type in
 * a fixed order. It fills each builder from the animation, the game model, card utilities or a
 * count of fighters across lane entities. A DeductSunAnimation whose sun view is not a
 * SunCountViewComponent does not return here. It falls through to the later checks and gets null
 * unless one of them matches. Any unmatched type, and a null animation, also gets null.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Game;
using BravoNor.Utilities;

namespace BravoNor.Common
{
  public class SoundEventParametersBuilderFactory
  {
    [Inject]
    public CardTypeUtils CardTypeUtils { private get; set; }

    [Inject]
    public GameModel GameModel { private get; set; }

    [Inject]
    public AudioUtils AudioUtils { private get; set; }

    [Inject]
    public PlayableLocationEntityFinder PlayableLocationEntityFinder { private get; set; }

    public virtual SoundEventParametersBuilder CreateBuilder(EffectAnimation effectAnimation)
    {
      var laneCombatStartEffectAnimation = effectAnimation as LaneCombatStartEffectAnimation;
      if (laneCombatStartEffectAnimation != null)
      {
        return new LaneCombatStartSoundEventParametersBuilder(laneCombatStartEffectAnimation.LaneId);
      }

      var deductSunEffectAnimation = effectAnimation as DeductSunAnimation;
      if (deductSunEffectAnimation != null)
      {
        var sunView = deductSunEffectAnimation.SunView as SunCountViewComponent;
        if (sunView != null)
        {
          // The sun change counts as local only when the view is the ally sun counter.
          var isLocal = sunView.ViewId == NonEntityViewId.AllySunCounter;
          // This passes the sun left after the deduction. For example, a view showing 5 with 2
          // deducted gives 3.
          var availableSun = sunView.GetAvailableSun() - deductSunEffectAnimation.Info.AmountDeducted;
          return new DeductSunAnimationSoundEventParametersBuilder(isLocal, availableSun);
        }
      }

      var setAvailableSunAnimation = effectAnimation as SetAvailableSunAnimation;
      if (setAvailableSunAnimation != null)
      {
        // Reuses the deduct-sun builder, passing the animation's own local flag and sun amount.
        return new DeductSunAnimationSoundEventParametersBuilder(setAvailableSunAnimation.IsLocal, setAvailableSunAnimation.AvailableSun);
      }

      var playCardToLaneAnimation = effectAnimation as PlayCardToLaneAnimation;
      if (playCardToLaneAnimation != null)
      {
        var cardId = playCardToLaneAnimation.CardId;
        var isLocalPlayerCard = this.GameModel.IsLocalPlayersCard(cardId);
        // Argument order is (animation, local, local fighters, card type, health, attack, enemy
        // fighters, total fighters). A card play leaves all three fighter counts at 0.
        return new LaneCombatEffectAnimationSoundEventParametersBuilder(playCardToLaneAnimation, isLocalPlayerCard, 0, this.AudioUtils.GetAudioCardType(cardId), this.CardTypeUtils.GetCardHealth(cardId), this.CardTypeUtils.GetCardAttack(cardId), 0, 0);
      }

      var updatePhaseIndicatorAnimation = effectAnimation as Assets.Scripts.Game.UpdatePhaseIndicatorEffectAnimation;
      if (updatePhaseIndicatorAnimation != null)
      {
        // Each call scans every lane, so the lanes are walked twice here. The third argument is
        // the local count, the seventh the enemy count and the eighth their sum.
        var localSidekicks = this.GetSidekicksAmount(true);
        var enemySidekicks = this.GetSidekicksAmount(false);
        var sidekicksAmount = localSidekicks + enemySidekicks;
        return new LaneCombatEffectAnimationSoundEventParametersBuilder(updatePhaseIndicatorAnimation, true, localSidekicks, 0, 0, 0, enemySidekicks, sidekicksAmount);
      }

      return null;
    }

    /// <summary>
    /// Sums fighters over all lanes that have a Lane component; lanes without one are skipped. The
    /// local count uses the local player's fighters. The other count uses total minus local, so a
    /// lane with 5 fighters, 2 of them local, adds 3.
    /// </summary>
    private int GetSidekicksAmount(bool isLocal)
    {
      var lanes = this.PlayableLocationEntityFinder.FindLaneEntities();
      var sidekicksNumber = 0;

      foreach (var laneEntity in lanes)
      {
        var laneComponent = laneEntity.GetComponent<Lane>();
        if (laneComponent != null)
        {
          var lanesNum = laneComponent.GetNumFightersForPlayer(this.GameModel.LocalPlayerId);
          if (isLocal)
          {
            sidekicksNumber += lanesNum;
          }
          else
          {
            sidekicksNumber += laneComponent.GetNumTotalFighters() - lanesNum;
          }
        }
      }
      return sidekicksNumber;
    }
  }
}
