/*
 * Writes an entity as a dictionary holding a "components" list. Each component is serialized by
 * the injected ReferenceTypeSerializer, so it carries the "$type" and "$data" that
 * EntityDeserializer reads back.
 */
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Core.Serialization.Engine
{
    public class EntitySerializer : Serializer
    {
        public const string COMPONENTS_KEY = "components";

        [Inject]
        public ReferenceTypeSerializer ReferenceTypeSerializer { private get; set; }

        [Inject]
        public InstanceManager InstanceManager { private get; set; }

        public Dictionary<string, object> Serialize(object obj)
        {
            var entity = (Entity) obj;
            return SerializeEntity(entity);
        }

        private Dictionary<string, object> SerializeEntity(Entity entity)
        {
            var serializedState = new Dictionary<string, object>();
            serializedState[COMPONENTS_KEY] = SerializeComponents(entity);
            return serializedState;
        }

        private List<object> SerializeComponents(Entity entity)
        {
            var serializedComponents = new List<object>();
            // The collection from GetComponents is passed to InstanceManager.Return after the
            // loop, so nothing here may keep a reference to it.
            var components = entity.GetComponents<Component>();
            foreach (var component in components)
            {
                serializedComponents.Add(ReferenceTypeSerializer.Serialize(component));
            }
            InstanceManager.Return(components);
            return serializedComponents;
        }
    }
}
