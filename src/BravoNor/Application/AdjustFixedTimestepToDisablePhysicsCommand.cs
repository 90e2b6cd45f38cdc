using UnityEngine;

namespace BravoNor.Application
{
	/// <summary>
	/// The game uses no physics, so the fixed (physics) step is made longer than any frame may
	/// last: physics then steps at most once per frame.
	/// </summary>
	public class AdjustFixedTimestepToDisablePhysicsCommand : TimedCommand
	{
		protected override void OnExecute()
		{
			Time.fixedDeltaTime = Time.maximumDeltaTime;
		}
	}
}
