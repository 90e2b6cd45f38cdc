/*
 * Recycles instances of one type. Acquire takes the oldest returned instance if there is one and
 * only otherwise calls the factory; Return queues an instance for reuse. Injection runs on newly
 * built instances, and on reused ones only after MarkReturnedPoolableForReinjection; both cases
 * also require shouldInject. A counter tracks how many instances are out.
 */
using System;
using System.Collections.Generic;
using strange.extensions.injector.api;

namespace BravoNor.Engine
{
    public class Pool<T> where T : class
    {
        /// <summary>
        /// Receives InnerType and builds a new instance; it is called only when no returned
        /// instance is waiting.
        /// </summary>
        private readonly Func<Type, T> FactoryDelegate;
        private readonly Type InnerType;
        
        // Important for game logic, should not create a new instance if there is a returned instance available in the pool
        private readonly Queue<T> ReturnedInstances = new Queue<T>();
        
        /// <summary>
        /// Returned instances that must be injected again the next time an Acquire with injection
        /// takes them.
        /// </summary>
        private readonly HashSet<T> ReturnedInstancesNeedingReinjection = new HashSet<T>();
        private int NumInstancesInUse;
        
        private readonly IInjector Injector;


        /// <summary>
        /// Builds instances of T itself. The other constructor lets T be a base type while the
        /// factory builds innerType.
        /// </summary>
        public Pool(Func<Type, T> factoryDelegate, IInjector injector)
        {
            FactoryDelegate = factoryDelegate;
            Injector = injector;
            InnerType = typeof(T);
        }

        public Pool(Func<Type, T> factoryDelegate, Type innerType, IInjector injector)
        {
            FactoryDelegate = factoryDelegate;
            InnerType = innerType;
            Injector = injector;
        }

        public T Acquire(bool shouldInject = true)
        {
            T instance;

            if (ReturnedInstances.Count > 0)
            {
                NumInstancesInUse++;
                instance = ReturnedInstances.Dequeue();

				// When shouldInject is false the mark stays, so after a later return, an Acquire
				// with injection still injects this instance.
				if (shouldInject && ReturnedInstancesNeedingReinjection.Contains(instance))
				{
					ReturnedInstancesNeedingReinjection.Remove(instance);
					Injector.Inject(instance);
				}
            }
            else
            {
                NumInstancesInUse++;
                instance = FactoryDelegate(InnerType);

				if (shouldInject)
				{
	            	Injector.Inject(instance);
				}
            }

            return instance;
        }

        /// <summary>
        /// A null instance throws. Each instance should be returned once: a second Return queues it
        /// again, and two later Acquire calls would hand out the same object.
        /// </summary>
        public void Return(T instance)
        {
            if (instance == null)
            {
                throw new NullReferenceException();
            }
            
            // Clamped at zero, so returning instances this pool never handed out cannot make the
            // count negative; with 0 in use, a return leaves it at 0.
            NumInstancesInUse = Math.Max(0, NumInstancesInUse - 1);
            ReturnedInstances.Enqueue(instance);
        }

        public int GetNumberOfInstancesInUse()
        {
            return NumInstancesInUse;
        }
        
        /// <summary>
        /// Only marks the instance; the injector runs on its next Acquire with shouldInject true.
        /// </summary>
        public void MarkReturnedPoolableForReinjection(T instance)
        {
            ReturnedInstancesNeedingReinjection.Add(instance);
        }
    }
}
