/*
 * Icon that marks a target, holding a hover flag and showing a TargetState.
 */
namespace BravoNor.Game
{
	public interface TargetIconView : ViewObject
	{
		bool IsHoveredOver { get; set; }
		void SetState (TargetState state);
	}
}
