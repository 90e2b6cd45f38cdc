/*
 * Unity component that precaches projectile prefabs and builds projectile effect animations that
 * fly from a muzzle, or from the object itself, to the first target. In Random mode with a
 * non-empty path list every listed prefab is cached; otherwise only PrefabPath is. EffectLoadCount
 * counts the cache replies down, and the completion callback runs once the last reply arrives,
 * whether it succeeded or failed. CreateVisual picks a random stored entry, so it needs Precache's
 * successful loads, and Uncache releases the paths that were stored.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    public class ProjectileEffectVisualFactory : EffectVisualFactory, ProjectileVisualFactory
    {
        public string PrefabPath = "Prefabs/FX/projectile_v01";
        public ProjectileType ProjectileType;

        public List<string> RandomProjectilesPrefabPath;
        public float FlyingTime = 1.0f;

        /// <summary>
        /// An entry is added only for each successful cache load, so this list can hold fewer
        /// entries than were requested.
        /// </summary>
        private readonly List<ResourceEntry> ProjectileEffectResources = new List<ResourceEntry>();
        public ProjectileOriginType MuzzleOriginType;
        public Transform MuzzleOrigin;

        private int ProjectileEffectLoadCount;
        private int EffectLoadCount;

        public void OnDestroy()
        {
            ProjectileEffectResources.Clear();
        }

        /// <summary>
        /// Requests one cache load per path. The path list is never empty, because the fallback
        /// adds PrefabPath. Example: Random mode with three paths sets the count to 3, and onCached
        /// runs after the third reply.
        /// </summary>
        public override void Precache(ResourceCache cache, Action onCached)
        {
            var loadPaths = new List<string>();
            if (ProjectileType == ProjectileType.Random && RandomProjectilesPrefabPath.Count > 0)
            {
                loadPaths.AddRange(RandomProjectilesPrefabPath);
            }
            else
            {
                loadPaths.Add(PrefabPath);
            }

            // The count is set before any request starts, so replies that arrive during the loop
            // still count down from the full total.
            EffectLoadCount = loadPaths.Count;
            foreach (var loadPath in loadPaths)
            {
                var resourceEntry = new ResourceEntry { Path = loadPath };
                GetOrCacheAndStore(cache, loadPath,
                    go =>
                    {
                        // Each closure captures its own entry, which keeps each loaded object
                        // paired with its path.
                        resourceEntry.Resource = go;
                        ProjectileEffectResources.Add(resourceEntry);
                    }, onCached);
            }
        }

        private void GetOrCacheAndStore(ResourceCache cache, string path, Action<GameObject> storeAction, Action onAllCached)
        {
            cache.CacheResource<GameObject>(path, (receivedPath, success) =>
            {
                if (success)
                {
                    HandleResourceCached(cache, storeAction, receivedPath, onAllCached);
                }
                else
                {
                    HandleResourceCacheFailed(onAllCached);
                }
            });
        }

        private void HandleResourceCached(ResourceCache cache, Action<GameObject> storeAction, string resourcePath, Action onAllCached)
        {
            // Reads the object back from the cache by the path the cache reported, then counts the
            // reply.
            storeAction.Invoke((GameObject)cache.GetCachedResource(resourcePath));
            DecrementLoadCountAndDispatchIfDone(onAllCached);
        }

        private void HandleResourceCacheFailed(Action onAllCached)
        {
            DecrementLoadCountAndDispatchIfDone(onAllCached);
        }

        /// <summary>
        /// Example: with two requests, the first reply leaves 1 and the second leaves 0, which runs
        /// onAllCached.
        /// </summary>
        private void DecrementLoadCountAndDispatchIfDone(Action onAllCached)
        {
            EffectLoadCount--;
            if (EffectLoadCount == 0)
            {
                onAllCached();
            }
        }

        private void LoadRandomProjectile(ResourceInstantiator instantiator, Action onLoaded, string prefabPath)
        {
            instantiator.LoadResourceAsync<GameObject>(prefabPath, (go) =>
            {
                var resourceEntry = new ResourceEntry {Path = prefabPath, Resource = go};
                ProjectileEffectResources.Add(resourceEntry);
                ProjectileEffectLoadCount--;
                if (ProjectileEffectLoadCount == 0)
                {
                    onLoaded();
                }
            });
        }

        public void Start()
        {
        }

        /// <summary>
        /// Returns a null animation when the component is disabled or has no targets. Only the
        /// first target position is used, and a random stored prefab supplies the effect path.
        /// </summary>
        public override EffectAnimation CreateVisual(EffectAnimationFactory factory, List<Vector3> targetPositions, CardView card)
        {
            if (!enabled)
            {
                return factory.CreateEffectAnimation<NullEffectAnimation>();
            }

            if (targetPositions.Count < 1)
            {
                return factory.CreateEffectAnimation<NullEffectAnimation>();
            }

            var projectileEffect = factory.CreateEffectAnimation<ProjectileEffectVisual>();
            // When nothing has been stored, this yields an entry with no resource.
            var resourceEntry = GetRandomProjectileResource();
            projectileEffect.EffectPath = resourceEntry.Path;
            projectileEffect.SourceObjectName = gameObject.name;
            projectileEffect.FlyingTime = FlyingTime;
            projectileEffect.SourceLocationType = MuzzleOriginType;
            // MuzzleOrigin is optional; without it the projectile starts from this object's
            // position.
            projectileEffect.SourceLocation = MuzzleOrigin != null ? MuzzleOrigin.position : transform.position;
            projectileEffect.TargetLocation = targetPositions[0];
            projectileEffect.SourceCardView = card;

            return projectileEffect;
        }

        /// <summary>
        /// Releases each stored path. The list is not cleared here; OnDestroy clears it.
        /// </summary>
        public override void Uncache(ResourceCache cache)
        {
            for (var aIter = 0; aIter < ProjectileEffectResources.Count; aIter++)
            {
                cache.UncacheResource(ProjectileEffectResources[aIter].Path);
            }
        }

        private ResourceEntry GetRandomProjectileResource()
        {
            if (ProjectileEffectResources.Count > 0)
            {
                // Unity's integer Random.Range excludes the upper bound, so the index falls in 0
                // to Count-1.
                var index = UnityEngine.Random.Range(0, ProjectileEffectResources.Count);
                return ProjectileEffectResources[index];
            }
            return new ResourceEntry {Path = string.Empty, Resource = null};
        }

        public float GetFlyingTime()
        {   
            return FlyingTime;
        }
    }
}
