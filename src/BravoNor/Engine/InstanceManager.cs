/*
 * Hands out pooled objects, keeping one Pool per concrete type and creating each pool the first
 * time its type is requested. New instances come from Activator.CreateInstance, so every pooled
 * type needs a public parameterless constructor. Return routes an object by its runtime type and
 * then lets it clean itself up.
 */
using System;
using System.Collections.Generic;
using strange.extensions.injector.api;

namespace BravoNor.Engine
{
    public class InstanceManager
    {
        [Inject]
		public IInjector Injector { get; set; }
		/// <summary>
		/// Keyed by exact runtime type, so a subclass gets its own pool, separate from its base
		/// type's pool.
		/// </summary>
		protected readonly Dictionary<Type, Pool<Poolable>> PoolMap = new Dictionary<Type, Pool<Poolable>>();

		private static Poolable CreateInstance(Type type)
		{
			return (Poolable) Activator.CreateInstance(type);
		}

		public virtual Poolable Acquire(Type type, bool shouldInject = true)
		{
			return GetPoolForType(type).Acquire(shouldInject);
		}

		public virtual T Acquire<T>(bool shouldInject = true) where T : class, Poolable
		{
			return (T) Acquire(typeof(T), shouldInject);
		}

		/// <summary>
		/// Drops every pool along with the instances waiting in them; later calls build fresh
		/// pools.
		/// </summary>
		public virtual void ClearPool()
		{
			PoolMap.Clear();
		}

		/// <summary>
		/// The instance is queued before HandleReturnToPool runs, so its cleanup happens after it
		/// is already available in the pool.
		/// </summary>
		public virtual void Return(Poolable instance)
		{
			GetPoolForType(instance.GetType()).Return(instance);
				
			instance.HandleReturnToPool(this);
		}

		public virtual void MarkReturnedPoolableForReinjection(Poolable instance)
		{
			GetPoolForType(instance.GetType()).MarkReturnedPoolableForReinjection(instance);
		}

		private Pool<Poolable> GetPoolForType(Type type)
		{
			Pool<Poolable> pool;

			PoolMap.TryGetValue(type, out pool);

			if (pool != null)
			{
				return pool;
			}

			// Captures the Injector current at this moment; pools created earlier keep the one
			// they were built with.
			pool = new Pool<Poolable>(CreateInstance, type, Injector);
			PoolMap[type] = pool;

			return pool;
		}
    }
}
