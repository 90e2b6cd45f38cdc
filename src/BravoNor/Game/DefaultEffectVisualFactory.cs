using System;
using System.Collections.Generic;
using BravoNor.Common;
using strange.extensions.context.api;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Plays one effect prefab on every target of the animation event it responds to. The prefab
    /// is cached by Precache and uncached by Uncache.
    /// </summary>
    public class DefaultEffectVisualFactory : EffectVisualFactory
    {
        public string PrefabPath;

        public override void Precache(ResourceCache cache, Action onCached)
        {
            // A failed load still reports back, so the caller's count of pending caches ends.
            cache.CacheResource<GameObject>(PrefabPath, (path, success) => onCached());
        }

        public override EffectAnimation CreateVisual(EffectAnimationFactory factory, List<Vector3> targetPositions, CardView card)
        {
            if (!enabled || targetPositions.Count < 1)
            {
                return factory.CreateEffectAnimation<NullEffectAnimation>();
            }

            var visual = factory.CreateEffectAnimation<DefaultEffectVisual>();
            visual.EffectPath = PrefabPath;
            visual.TargetLocations.AddRange(targetPositions);
            return visual;
        }

        public override void Uncache(ResourceCache cache)
        {
            cache.UncacheResource(PrefabPath);
        }
    }

    /// <summary>
    /// Places a copy of a cached effect prefab at each target and lets the queue go on at once;
    /// the effect objects play out on their own.
    /// </summary>
    public class DefaultEffectVisual : EffectAnimation
    {
        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        [Inject]
        public ResourceCache ResourceCache { private get; set; }

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject RootView { private get; set; }

        public string EffectPath;
        public readonly List<Vector3> TargetLocations = new List<Vector3>();

        private bool IsComplete;

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return IsComplete;
        }

        protected override void OnStarted()
        {
            // Nothing is placed when the prefab was never cached.
            var prefab = ResourceCache.GetCachedResource(EffectPath) as GameObject;
            if (prefab != null)
            {
                foreach (Vector3 target in TargetLocations)
                {
                    GameObject effect = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(prefab, RootView);
                    effect.transform.position = target;
                }
            }
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }
    }
}
