/*
 * Holds a deck's minimum size and whether it is shuffled at game start; reset returns them to zero
 * and false, and copy duplicates both.
 */
using BravoNor.Engine.Utilities;
namespace BravoNor.Engine.Components
{
	public class Deck : Component, Poolable, DeepCopyable
	{
		public int MinimumSize;
		public bool ShuffleAtStartOfGame;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			MinimumSize = 0;
			ShuffleAtStartOfGame = false;			
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			MinimumSize = ((Deck)source).MinimumSize;
			ShuffleAtStartOfGame = ((Deck)source).ShuffleAtStartOfGame;
		}
	}
}
