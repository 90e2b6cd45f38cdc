/*
 * Scales values on a new effect by values from the triggering context. The effect entity's
 * EffectValueDescriptor maps destination keys to source keys. For each pair, the destination value
 * is multiplied by the matching value in the context's effect data. Without a descriptor nothing
 * changes.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Core.Utilities;
using System.Collections.Generic;

namespace BravoNor.Core.Systems.Utilities
{
    public class EffectValueCopier
    {
        public virtual void CopyValues(EntityQueryContext sourceContext, Effect destinationEffect, Entity effectEntity)
        {
            var descriptor = effectEntity.GetComponent<EffectValueDescriptor>();
            if (descriptor != null) 
            {
	            CopyValues(sourceContext, destinationEffect, descriptor);
			}
        }

        void CopyValues(EntityQueryContext sourceContext, Effect destinationEffect, EffectValueDescriptor descriptor)
        {
            // The map is keyed by destination, so pair.Value is the source key and pair.Key is the
            // destination key.
            foreach (KeyValuePair<EffectValue,EffectValue> pair in descriptor.DestToSourceMap)
            {
                CopyValue(sourceContext, destinationEffect, pair.Value, pair.Key);
            }
        }

        void CopyValue(EntityQueryContext sourceContext, Effect destinationEffect, EffectValue sourceKey, EffectValue destinationKey)
        {
            // Missing keys read as 0. A missing source therefore zeroes the destination, and a
            // missing destination stays 0.
            int sourceValue = sourceContext.EffectData.GetValue(sourceKey, 0);
            int destinationValue = destinationEffect.Data.GetValue(destinationKey, 0);
            // The values are multiplied, not copied. For example, a destination of 2 and a source
            // of 3 store 6.
            destinationValue *= sourceValue;
            destinationEffect.Data.SetValue(destinationKey, destinationValue);
        }
    }
}
