/*
 * Builds the active-lane audio parameter by subtracting 140 from the lane ID, so lane ID 142 is
 * sent as 2. The map is rebuilt on every get.
 */
using System.Collections.Generic;

using Assets.Scripts.Game;
using BravoNor.Game;

using UnityEngine;

namespace BravoNor.Common
{
  public class LaneCombatStartSoundEventParametersBuilder : SoundEventParametersBuilder
  {
    private readonly int Lane;

    public LaneCombatStartSoundEventParametersBuilder(int laneId)
    {
      this.Lane = laneId;
    }

    public Dictionary<AudioRTPCList, object> Parameters
    {
      get
      {
        int lane = this.Lane - 140;

        return new Dictionary<AudioRTPCList, object>()
          {
            { AudioRTPCList.COMBAT_ACTIVELANE_RTPC, lane}
          };
      }
    }
  }
}
