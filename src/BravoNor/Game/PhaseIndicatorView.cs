/*
 * View that is given the new phase as a Turn value.
 */
namespace BravoNor.Game
{
	public interface PhaseIndicatorView
	{
		void SetPhase(Turn newPhase);
	}
}
