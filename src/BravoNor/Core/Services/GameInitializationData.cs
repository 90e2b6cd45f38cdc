using System.Collections.Generic;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Services
{
	/// <summary>
	/// The players of a game that has been set up, in the order they were given.
	/// </summary>
	public class GameInitializationData
	{
		public readonly List<PlayerIdData> PlayerIds = new List<PlayerIdData>();
	}
}
