/*
 * Creates the object named by a serialized "$type" entry. Types implementing Poolable come from
 * the injected InstanceManager, and others from Activator.CreateInstance, which needs a public
 * parameterless constructor.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Core.Serialization
{
    public class SerializedObjectCreator
    {
        [Inject]
        public InstanceManager Instances { private get; set; }
        
        public virtual object CreateObject(Dictionary<string, object> serializedObject)
        {
            Type type = SerializedTypeGetter.GetTypeFromSerializedState(serializedObject);

            if (IsPoolable(type))
            {
                return Instances.Acquire(type, true);
            }

            return Activator.CreateInstance(type);
        }

        private static bool IsPoolable(Type type)
        {
            return typeof(Poolable).IsAssignableFrom(type);
        }
    }
}
