/*
 * Reacts visually to abilities being granted or removed, and can reset its state.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
	public interface GrantableAbilityVisualsComponent
	{
		void HandleAbilityGranted(GrantableAbilityType type);

		void HandleAbilityRemoved(GrantableAbilityType type);

		void ResetState();
	}
}
