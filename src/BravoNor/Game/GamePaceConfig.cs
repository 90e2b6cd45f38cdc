/*
 * Pacing contract. AI, end-game, phase-text and attack-speed values are settable. The reveal,
 * intro, tooltip, buff and concede timings are read-only, as are two flags for auto-skipping or
 * auto-ending phases. Deserialize fills the values.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine.Dtos;

namespace BravoNor.Game
{
	public interface GamePaceConfig
	{
		float AiThinkingDelay { get; set; }

		float AiPlayCardDelay { get; set; }

		float EndGameDelay { get; set; }

		float MinimumTimeToShowPhaseText { get; set; }

		float AttackSpeedBonus { get; set; }

		/// <summary>
		/// Each entry maps a record Type to a Func, so the delay is computed each time the Func is
		/// invoked rather than stored.
		/// </summary>
		Dictionary<Type, Func<float>> RecordDelayMap { get; set; }

		float RevealDelay { get; }

		float HeroIntroDelay { get; }

		float RevealTooltipTime { get; }

		float PlayFighterTooltipTime { get; }

		float BuffDelayTime { get; }

		float ConcedeMessageTime { get; }

		bool ShouldAutoSkipSurprisePhase { get; }

		bool ShouldAutoEndSuperBlockPhase { get; }

		void Deserialize();
	}
}
