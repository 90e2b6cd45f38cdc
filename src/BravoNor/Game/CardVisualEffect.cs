/*
 * Card effect that can be shown, hidden and destroyed, with a settable destroy callback.
 */
using System;

namespace BravoNor.Game
{
	public interface CardVisualEffect
	{
		Action OnDestroy { get; set; }

		CardVisualEffectType GetVisualEffectType();

		void Show();

		void Hide();

		void Destroy();

		bool GetIsActive();
	}
}
