/*
 * A component that holds one flag for shuffling at the start of the game. The flag is false by
 * default and after pooling, and a deep copy copies it by value.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Components
{
	public class SuperpowerPool : Component,Poolable,DeepCopyable
	{
		public bool ShuffleAtStartOfGame = false;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			ShuffleAtStartOfGame = false;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			ShuffleAtStartOfGame = ((SuperpowerPool)source).ShuffleAtStartOfGame;
		}
	}
}
