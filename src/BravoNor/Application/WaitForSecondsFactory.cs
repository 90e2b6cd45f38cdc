using UnityEngine;

namespace BravoNor.Application
{
	/// <summary>
	/// Makes the yield instruction that waits the given number of seconds in a coroutine.
	/// </summary>
	public class WaitForSecondsFactory
	{
		public virtual WaitForSeconds Create(float seconds)
		{
			return new WaitForSeconds(seconds);
		}
	}
}
