/*
 * Copies a pooled object by acquiring a new instance of its runtime type from the InstanceManager.
 * If that type is DeepCopyable, the new instance is filled from the source; otherwise it is
 * returned as acquired.
 */
using System;

namespace BravoNor.Engine {
    public class CopyUtils {

        public static T Copy<T>(T objectToCopy, InstanceManager instances) where T : class, Poolable {
            if (objectToCopy != null) { 
                return (T) CopyObject(objectToCopy, instances);
            }

            // Null input returns null without touching the pool.
            return null;
        }

        private static object CopyObject(object objectToCopy, InstanceManager instances) {
            Type type = objectToCopy.GetType();
            Poolable copy = instances.Acquire(type);

            if (copy is DeepCopyable) {
                ((DeepCopyable) copy).DeepCopyFrom(objectToCopy, instances);
            }

            return copy;
        }
    }
}
