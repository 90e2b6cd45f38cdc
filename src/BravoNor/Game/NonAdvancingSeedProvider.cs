using BravoNor.Engine;
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
	/// <summary>
	/// Gives the seed the game's random numbers started from, without drawing from them, so the
	/// computer player's own random choices leave the game's sequence untouched.
	/// </summary>
	public class NonAdvancingSeedProvider : RngProvider
	{
		[Inject]
		public MtRandom Random { private get; set; }

		public ulong GetSeed()
		{
			return Random.GetSeed();
		}
	}
}
