/*
 * Builds the phase-change sound event name once, at construction. A NewPhase that formats as "X"
 * gives "Play_UI_Game_ChangePhase_X".
 */
using Assets.Scripts.Game;

namespace BravoNor.Common
{
	public class SetGamePhaseIndicatorSoundEventNameBuilder : SoundEventNameBuilder
	{
		private readonly string Phase;

		public SetGamePhaseIndicatorSoundEventNameBuilder(UpdatePhaseIndicatorEffectAnimation effectAnimation)
		{
			Phase = string.Format("Play_UI_Game_ChangePhase_{0}", effectAnimation.NewPhase);
		}

		public string EventName => Phase;
	}
}
