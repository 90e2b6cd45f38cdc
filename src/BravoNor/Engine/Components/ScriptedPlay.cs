/*
 * A component that describes one scripted play by card Guid and lane index, plus whether it has
 * been executed. Pooling sets both ids to -1 and Executed to false. A newly constructed instance
 * starts with both ids at 0 until it is first pooled.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Components
{
	public class ScriptedPlay : Component, Poolable, DeepCopyable
	{
		public int CardGuid;
		public int LaneIndex;
		public bool Executed;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			CardGuid = -1;
			LaneIndex = -1;
			Executed = false;
		}

		public void DeepCopyFrom(object cloneComponent, InstanceManager instanceManager)
		{
			CardGuid = ((ScriptedPlay)cloneComponent).CardGuid;
			LaneIndex = ((ScriptedPlay)cloneComponent).LaneIndex;
			Executed = ((ScriptedPlay)cloneComponent).Executed;
		}
	}
}
