/*
 * Holds the animator parameter names that the PvP mode-select views share. Each field is created
 * from a string through AnimationParameter's conversion, and views pass its Id to the animator.
 */
namespace BravoNor.PVP
{
	public class PvpModeSelectAnimatorProperty
	{
		public static AnimationParameter IsModeChosen = "IsModeChosen";
		public static AnimationParameter IsFactionChosen = "IsFactionChosen";
		public static AnimationParameter Plants = "Plants";
		public static AnimationParameter Zombies = "Zombies";
		public static AnimationParameter Ranked = "Ranked";
		public static AnimationParameter Casual = "Casual";
		public static AnimationParameter PlayTrigger = "PlayTrigger";
		public static AnimationParameter IsSelected = "IsSelected";
		/// <summary>
		/// The field is named IsDisabled, but the parameter string it carries is "Disabled".
		/// </summary>
		public static AnimationParameter IsDisabled = "Disabled";
	}
}
