/*
 * Builds a one-entry audio parameter map holding a sun amount. The key is the player's or the
 * opponent's remaining-resource parameter, depending on IsLocal.
 */
using System.Collections.Generic;

namespace BravoNor.Common
{
    public class DeductSunAnimationSoundEventParametersBuilder : SoundEventParametersBuilder
    {
        private readonly bool IsLocal;
        private readonly int SunAmount;

        public DeductSunAnimationSoundEventParametersBuilder(bool isLocal, int sunAmount)
        {
            IsLocal = isLocal;
            SunAmount = sunAmount;
        }

        public Dictionary<AudioRTPCList, object> Parameters
        {
            get
            {
                // For isLocal true and sunAmount 3 this yields {PLAYERRESOURCEREMAININGRTPC: 3}.
                // Each read builds a new dictionary.
                var paramType = IsLocal ? AudioRTPCList.PLAYERRESOURCEREMAININGRTPC : AudioRTPCList.OPPONENTRESOURCEREMAININGRTPC;
                return new Dictionary<AudioRTPCList, object>()
                {
                    {paramType, SunAmount}
                };
            }
        }
    }
}
