/*
 * A contract for copying another instance's state into this one, drawing any pooled objects it
 * needs from the given InstanceManager.
 */
using BravoNor.Engine.Effects;
using BravoNor.Engine.Components;

namespace BravoNor.Engine
{
    public interface DeepCopyable
    {
		void DeepCopyFrom(object source, InstanceManager instances);
    }
}
