/*
 * Effects read in order by group: groups can be added at the end, placed after the current group
 * or merged into it, and one effect can interrupt the queue; ShiftWillChangeGroup tells whether
 * the next Shift leaves the current group.
 */
using System.Collections.Generic;

namespace BravoNor.Engine
{
    public interface EffectCollection : DeepCopyable
    {
        void AddGroup(params Effect[] effects);
        void AddGroup(IEnumerable<Effect> effects);
        void AddAfterCurrentGroup(params Effect[] effects);
        void AddAfterCurrentGroup(IEnumerable<Effect> effects);
        void AddToCurrentGroup(params Effect[] effects);
        void AddToCurrentGroup(IEnumerable<Effect> effects);
        void InterruptQueue(Effect effect);
        Effect Peek();
        Effect Shift();
        bool HasNext();
        bool ShiftWillChangeGroup();
        void Reset(InstanceManager instanceManager);
    }
}
