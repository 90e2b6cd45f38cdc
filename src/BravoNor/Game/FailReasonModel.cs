using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Game
{
	/// <summary>
	/// Why the last card the player tried to play could not be played.
	/// </summary>
	public class FailReasonModel
	{
		public readonly List<ServiceFailure> FailureReasons = new List<ServiceFailure>();
	}
}
