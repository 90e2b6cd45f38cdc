using System;
using BravoNor.Core.Serialization;
using BravoNor.Core.Serialization.Components;
using BravoNor.Core.Serialization.Components.Data;
using BravoNor.Core.Serialization.Engine;
using BravoNor.Core.Serialization.Queries;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Queries;
using strange.extensions.injector.api;

namespace BravoNor.Core.Application
{
    /// <summary>
    /// Binds Deserializer to one MappedDeserializer: the types with a deserializer of their own are
    /// mapped to it (an association or composite query through its base type's), and every other
    /// object goes to the PropertyDeserializer. The binder must already hold InstanceManager and
    /// EntityModel.
    /// </summary>
    public static class DeserializationBinder
    {
        public static void BindDeserializers(IInjector injector)
        {
            var binder = injector.binder;
            var mapped = new MappedDeserializer();
            binder.Bind<Deserializer>().ToValue(mapped);
            binder.Bind<SerializedObjectCreator>().ToSingleton();
            binder.Bind<ReferenceTypeDeserializer>().ToSingleton();

            mapped.DefaultDeserializer = Build<PropertyDeserializer>(injector);
            mapped.MapDeserializer<Entity>(Build<EntityDeserializer>(injector));
            mapped.MapDeserializer<EffectEntitiesDescriptor>(Build<EffectEntitiesDescriptorDeserializer>(injector));
            mapped.MapDeserializer<EffectValueDescriptor>(Build<EffectValueDescriptorDeserializer>(injector));
            mapped.MapDeserializer<ShowTriggeredIcon>(Build<ShowTriggeredIconDeserializer>(injector));
            mapped.MapDeserializer<Subtypes>(Build<SubtypesDeserializer>(injector));
            mapped.MapDeserializer<Tags>(Build<TagsDeserializer>(injector));
            mapped.MapDeserializer<ModifiableInt>(Build<ModifiableIntDeserializer>(injector));
            mapped.MapDeserializer<ModifiableCounterGroup>(Build<ModifiableCounterGroupDeserializer>(injector));
            MapDerivedTypes<EntityAssociation>(mapped, Build<EntityAssociationSerializer>(injector));
            MapDerivedTypes<CompositeQuery>(mapped, Build<CompositeQueryDeserializer>(injector));
        }

        private static T Build<T>(IInjector injector) where T : new()
        {
            return (T)injector.Inject(new T());
        }

        /// <summary>
        /// The map is keyed by the exact type, so each concrete type of the family gets the entry.
        /// </summary>
        private static void MapDerivedTypes<TBase>(MappedDeserializer mapped, Deserializer deserializer)
        {
            var map = typeof(MappedDeserializer).GetMethod("MapDeserializer");
            foreach (var type in typeof(TBase).Assembly.GetTypes())
            {
                if (typeof(TBase).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
                {
                    map.MakeGenericMethod(type).Invoke(mapped, new object[] { deserializer });
                }
            }
        }
    }
}
