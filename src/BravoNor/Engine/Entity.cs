/*
 * Pooled entity that holds an id and a list of components, with at most one component per exact
 * type. Components are acquired from and returned to the entity's own InstanceManager, which must
 * be set through the constructor or SetInstanceManager before any component is added, removed or
 * listed. Lookups by Type match the exact runtime type, while GetAssignableComponent,
 * GetComponents and HasAnyComponents match by assignability. DeepCopyFrom copies the id and adds a
 * deep copy of each source component.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Engine {
    public class Entity : Poolable, DeepCopyable {
        public const int INVALID_ID = -1;

        internal InstanceManager InstanceManager;
        public readonly List<Component> Components = new List<Component>();

        public virtual int Id { get; set; }

        public Entity() {}

        public Entity(InstanceManager instanceManager) {
            InstanceManager = instanceManager;
        }

        public void SetInstanceManager(InstanceManager im) {
            InstanceManager = im;
        }

        // Components
        public T AddComponent<T>() where T : class, Component {
            return (T) AddComponent(typeof(T));
        }

        public Component AddComponent(Type type) {
            if (HasComponent(type)) {
                // A duplicate exact type is rejected. Because the check is exact, a subclass and
                // its base type can both be present.
                throw new MultipleComponentsException();
            }

            Poolable pool = InstanceManager.Acquire(type, false);
            var component = pool as Component;

            // Acquiring a type that is not a Component throws TypeMismatchException, and nothing
            // is added.
            if (component == null) {
                throw TypeMismatchException.GetInstance(typeof(Component), type);
            }
            
            Components.Add(component);

            return component;
        }

        public virtual bool HasComponent<T>() {
            return HasComponent(typeof(T));
        }

        public virtual bool HasComponent(Type type) {
            return GetComponent(type) != null;
        }

        public T GetComponent<T>() where T : class, Component {
            return GetComponent(typeof(T)) as T;
        }

        /// <summary>
        /// Adds a component only when none of exactly type T exists, so repeated calls return the
        /// same instance.
        /// </summary>
        public T GetOrAddComponent<T>() where T : class, Component {
            var component = GetComponent<T>();
            if (component == null) {
                component = AddComponent<T>();
            }
            return component;
        }

        public Component GetOrAddComponent(Type type) {
            return GetComponent(type) ?? AddComponent(type);
        }

        public Component GetComponent(Type type) {
            for (int i = 0; i < Components.Count; i++) {
                if (Components[i].GetType() == type) {
                    return Components[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first component, in insertion order, that casts to T, so T can be an
        /// interface. Returns null when none match.
        /// </summary>
        public T GetAssignableComponent<T>() where T : class {
            foreach (Component component in Components) {
                var action = component as T;
                if (action != null) {
                    return action;
                }
            }

            return null;
        }

        public T RemoveComponent<T>() where T : class, Component {
            return RemoveComponent(typeof(T)) as T;
        }

        /// <summary>
        /// A missing type returns null and leaves the list unchanged. A found component is removed
        /// and returned to the pool, so the reference handed back points to a pooled instance.
        /// </summary>
        public Component RemoveComponent(Type type) {
            var component = GetComponent(type);
            Components.Remove(component);

            if (component != null) {
                InstanceManager.Return(component);
            }

            return component;
        }

        /// <summary>
        /// Returns every component through the stored InstanceManager, not the parameter, and
        /// empties the list; Id is left as it is.
        /// </summary>
        public void HandleReturnToPool(InstanceManager instanceManager) {
            foreach (Component component in Components) {
                InstanceManager.Return(component);
            }

            Components.Clear();
        }

        /// <summary>
        /// The list comes from the pool, so the caller owns it and is responsible for returning it.
        /// Components match by assignability to T.
        /// </summary>
        public PoolableList<Component> GetComponents<T>() {
            PoolableList<Component> components = InstanceManager.Acquire<PoolableList<Component>>(false);
            
            foreach (Component component in Components) {
                if (component is T) {
                    components.Add(component);
                }
            }

            return components;
        }

        public bool HasAnyComponents<T>() {
            foreach (Component component in Components) {
                if (component is T) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Copied components are appended to any already present. If a source type is already
        /// present, MultipleComponentsException is thrown.
        /// </summary>
        public void DeepCopyFrom(object source, InstanceManager instanceManager) {
            Entity sourceEntity = (Entity) source;
            Id = sourceEntity.Id;
            CopyComponents(instanceManager, sourceEntity);
        }

        private void CopyComponents(InstanceManager instanceManager, Entity sourceEntity) {
            foreach (Component sourceComponent in sourceEntity.Components) {
                // AddComponent acquires a new instance from this entity's InstanceManager, and the
                // instance is then filled from the source using the given manager.
                AddComponent(sourceComponent.GetType()).DeepCopyFrom(sourceComponent, instanceManager);
            }
        }
    }
}
