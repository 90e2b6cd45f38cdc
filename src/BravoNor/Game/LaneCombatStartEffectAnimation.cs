namespace BravoNor.Game
{
	/// <summary>
	/// Tells the board, in turn with the animations before it, that the fight in a lane has started;
	/// the lane's id lets the game's sound pick the lane's combat start sound.
	/// </summary>
	public class LaneCombatStartEffectAnimation : ExecuteActionEffectAnimation
	{
		public int LaneId;
	}
}
