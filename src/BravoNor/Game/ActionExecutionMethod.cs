/*
 * Ways to run actions: a tight loop, a coroutine, or a thread.
 */
namespace BravoNor.Game
{
	public enum ActionExecutionMethod
	{
		TightLoop,
		Coroutine,
		Thread
	}
}
