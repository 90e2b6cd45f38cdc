/*
 * Dispatches effects to processors registered for their exact runtime type. Processors registered
 * for all effects are added to every type's list, both to existing lists and to lists created
 * later. A type's list is created on first lookup or registration and seeded with the all-effects
 * processors registered so far, so each list runs in registration order across both kinds.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Engine {
    public class EffectRouter {

        readonly Dictionary<Type, List<EffectProcessor>> EffectProcessorMap = new Dictionary<Type, List<EffectProcessor>>();
        readonly List<EffectProcessor> AllEffectProcessorList = new List<EffectProcessor>();

        public virtual void ProcessEffect(Effect effect) {
            // Matching is by exact type, so a handler registered for a base type does not receive
            // subclasses. Looking up an unseen type creates and stores its list.
            foreach (EffectProcessor effectProcessor in GetEffectProcessors(effect.GetType())) {
                effectProcessor.ProcessEffect(effect);
            }
        }

        public virtual void RegisterForEffect<T>(Action<T> handler) where T : Effect {
            GetEffectProcessors(typeof(T))
                .Add(new EffectHandler<T>(handler));
        }

        public virtual void RegisterForEffect(Type effectType, Action<Effect> handler) {
            GetEffectProcessors(effectType)
                .Add(new EffectHandler<Effect>(handler));
        }

        public virtual void RegisterForAllEffects(Action<Effect> handler) {
            EffectHandler<Effect> effectHandler = new EffectHandler<Effect>(handler);
            RegisterForAllEffects(effectHandler);
        }

        public virtual void RegisterForAllEffects(EffectProcessor processor) {
            AllEffectProcessorList.Add(processor);

            foreach (var processorList in EffectProcessorMap.Values) {
                processorList.Add(processor);
            }
        }

        List<EffectProcessor> GetEffectProcessors(Type effectType) {
            EffectProcessorMap.TryGetValue(effectType, out List<EffectProcessor> processors);
            if (processors == null) {
                processors = new List<EffectProcessor>();
                processors.AddRange(AllEffectProcessorList);
                EffectProcessorMap[effectType] = processors;
            }

            return processors;
        }

        private class EffectHandler<T> : EffectProcessor where T : Effect {
            private readonly Action<T> Handler;

            public EffectHandler(Action<T> handler) {
                Handler = handler;
            }

            /// <summary>
            /// The handler is skipped when the effect is cancelled. For generic registrations the
            /// cast succeeds because lists are keyed by exact type T. Processors passed straight to
            /// RegisterForAllEffects are not wrapped, so they also see cancelled effects.
            /// </summary>
            public void ProcessEffect(Effect effect) {
                if (!effect.IsCancelled()) {
                    Handler((T)effect);
                }
            }
        }
    }
}
