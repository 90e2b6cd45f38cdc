/*
 * Treats an effect's source as valid when it has none (-1) or when the source id still resolves to
 * an entity in the model.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Core.Systems.Utilities;

namespace BravoNor.Core.Systems
{
    public class EffectSourceValiator
    {
        [Inject]
        public EntityModel Model { private get; set; }

        public bool HasValidSourceEntity(Effect effect)
        {
            if (effect.SourceId == -1)
            {
                return true;
            }

            Entity sourceEntity = Model.GetEntityById(effect.SourceId);

            return sourceEntity != null;
        }
    }
}
