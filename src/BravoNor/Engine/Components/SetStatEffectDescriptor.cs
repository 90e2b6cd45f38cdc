/*
 * Describes setting one card stat to a fixed value; ToEffect copies the stat type and value into a
 * pooled SetStatEffect, and pool reset returns them to CardStat.None and 0.
 */
using BravoNor.Engine.Effects;

namespace BravoNor.Engine.Components
{
    public class SetStatEffectDescriptor : EffectDescriptor, Component, Poolable, DeepCopyable
    {
        public CardStat StatType;
        public int Value;

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            StatType = CardStat.None;
            Value = 0;
        }

        public Effect ToEffect(InstanceManager instances, Entity effectEntity)
        {
            // A new effect is acquired on every call, and the descriptor keeps no reference to it.
            SetStatEffect setStatEffect = instances.Acquire<SetStatEffect>();
            setStatEffect.StatType = StatType;
            setStatEffect.Value = Value;
            return setStatEffect;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            StatType = ((SetStatEffectDescriptor)source).StatType;
            Value = ((SetStatEffectDescriptor)source).Value;
        }
    }
}
