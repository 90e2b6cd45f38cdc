namespace BravoNor.Game
{
	/// <summary>
	/// Decides how the computer player's work is run. Its choice is worked out by the rules on
	/// the main thread within one frame, since the game state is not shared between threads.
	/// </summary>
	public class AiActionExecutionMethodDecider
	{
		public virtual ActionExecutionMethod Decide()
		{
			return ActionExecutionMethod.TightLoop;
		}
	}
}
