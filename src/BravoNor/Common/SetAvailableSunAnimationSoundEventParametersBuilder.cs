/*
 * Builds sound parameters that set either the player's or the opponent's remaining-resource RTPC
 * to the sun amount; IsLocal decides which.
 */
using System.Collections.Generic;

namespace BravoNor.Common
{
	public class SetAvailableSunAnimationSoundEventParametersBuilder : SoundEventParametersBuilder
	{
		private readonly bool IsLocal;
		private readonly int SunAmount;

		public SetAvailableSunAnimationSoundEventParametersBuilder(bool isLocal, int sunAmount)
		{
			IsLocal = isLocal;
			SunAmount = sunAmount;
		}

		/// <summary>
		/// Builds a new dictionary on each get; isLocal false with 3 gives
		/// {OPPONENTRESOURCEREMAININGRTPC: 3}.
		/// </summary>
		public Dictionary<AudioRTPCList, object> Parameters
		{
			get
			{
				AudioRTPCList resourceRemainingRtpc = IsLocal ? AudioRTPCList.PLAYERRESOURCEREMAININGRTPC : AudioRTPCList.OPPONENTRESOURCEREMAININGRTPC;
				return new Dictionary<AudioRTPCList, object> {{resourceRemainingRtpc, SunAmount}};
			}
		}
	}
}
