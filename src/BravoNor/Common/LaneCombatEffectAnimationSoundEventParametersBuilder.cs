/*
 * Builds the audio parameter map for a lane combat effect animation, choosing keys by the
 * animation's type. A card played to a lane yields the card's type, defense and attack values. A
 * phase indicator update yields sidekick counts keyed from the local player's point of view. Any
 * other animation yields null.
 */
using System.Collections.Generic;

using Assets.Scripts.Game;
using BravoNor.Game;

using UnityEngine;

namespace BravoNor.Common
{
  public class LaneCombatEffectAnimationSoundEventParametersBuilder : SoundEventParametersBuilder
  {
    private readonly EffectAnimation EffectAnimation;
    private readonly bool IsLocal;
    private readonly int SidekicksAmount;
    private readonly int AudioCardType;
    private readonly int CardHealth;
    private readonly int CardAttack;
    private readonly int OtherSidekicksAmount;
    private readonly int TotalSidekicksAmount;

    /// <summary>
    /// Only sidekicksAmount is required; values not passed are sent as 0.
    /// </summary>
    public LaneCombatEffectAnimationSoundEventParametersBuilder(
      EffectAnimation effectAnimation,
      bool isLocal,
      int sidekicksAmount,
      int audioCardType = 0,
      int cardHealth = 0,
      int cardAttack = 0,
      int otherSidekicksAmount = 0,
      int totalSidekicksAmount = 0)
    {
      this.EffectAnimation = effectAnimation;
      this.IsLocal = isLocal;
      this.SidekicksAmount = sidekicksAmount;
      this.AudioCardType = audioCardType;
      this.CardHealth = cardHealth;
      this.CardAttack = cardAttack;
      this.OtherSidekicksAmount = otherSidekicksAmount;
      this.TotalSidekicksAmount = totalSidekicksAmount;
    }

    public Dictionary<AudioRTPCList, object> Parameters
    {
      get
      {
        // A new dictionary is built on each get, with the int values boxed as objects.
        if(this.EffectAnimation is PlayCardToLaneAnimation)
        {
          return new Dictionary<AudioRTPCList, object>()
          {
            { AudioRTPCList.METACARDSLASTPLAYEDTYPERTPC, this.AudioCardType },
            { AudioRTPCList.METACARDSLASTPLAYEDDEFENSERTPC, this.CardHealth },
            { AudioRTPCList.METACARDSLASTPLAYEDATTACKRTPC, this.CardAttack }
          };
        }
        else if(this.EffectAnimation is UpdatePhaseIndicatorEffectAnimation)
        {
          // For a local builder, SidekicksAmount goes under the player key and
          // OtherSidekicksAmount under the opponent key; for a non-local builder the two keys
          // swap.
          AudioRTPCList sidekicksPlayedRtpc = this.IsLocal ? AudioRTPCList.PLAYERSIDEKICKSNUMBERINPLAYRTPC : AudioRTPCList.OPPONENTSIDEKICKSNUMBERINPLAYRTPC;
          AudioRTPCList otherSidekicksPlayedRtpc = !this.IsLocal ? AudioRTPCList.PLAYERSIDEKICKSNUMBERINPLAYRTPC : AudioRTPCList.OPPONENTSIDEKICKSNUMBERINPLAYRTPC;

          return new Dictionary<AudioRTPCList, object>()
          {
            { sidekicksPlayedRtpc, this.SidekicksAmount },
            { otherSidekicksPlayedRtpc, this.OtherSidekicksAmount },
            { AudioRTPCList.TOTALSIDEKICKSNUMBERINPLAYRTPC, this.TotalSidekicksAmount }
          };
        }

        return null;
      }
    }
  }
}
