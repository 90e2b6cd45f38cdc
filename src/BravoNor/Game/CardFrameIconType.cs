/*
 * Kinds of icon on a card frame, covering basic stats and special abilities.
 */
namespace BravoNor.Game
{
	public enum CardFrameIconType
	{
		BasicAttack,
		BasicHealth,
		Armor,
		Deadly,
		Frenzy,
		Multi,
		Strikethrough,
		Truestrike,
		Unhurtable,
		Ambush,
		AttackOverride
	}
}
