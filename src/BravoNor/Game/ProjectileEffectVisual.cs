/*
 * Plays a projectile effect. On start it instantiates the prefab cached under EffectPath beneath
 * the context's root view, takes its Projectile component, and fires it from SourceLocation to
 * TargetLocation over FlyingTime. Completion is reported through the inherited CompleteSignal in
 * two cases: when the projectile signals it is done, or straight away when the prefab or its
 * component is missing. For hero origins, the source point is replaced by the hero avatar position
 * of the player who owns SourceCardView's card.
 */
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using strange.extensions.context.api;
using UnityEngine;

namespace BravoNor.Game
{
    public class ProjectileEffectVisual : EffectAnimation, CardViewProvider
    {
        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        [Inject]
        public EntityUtils EntityUtils { private get; set; }

        [Inject]
        public EntityViewMapper ViewMap { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        [Inject]
        public ResourceCache ResourceCache { private get; set; }

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject RootView { private get; set; }

        public string EffectPath;
        public string SourceObjectName;
        public ProjectileOriginType SourceLocationType;
        public Vector3 SourceLocation;
        public Vector3 TargetLocation;
        public float FlyingTime;

        private Projectile Projectile;
        private bool IsComplete;

        public CardView SourceCardView;

        protected override void OnStarted()
        {
            var projectileGameObject = CreateProjectile();
            if (projectileGameObject == null)
            {
                Logger.LogError("GAME", "Null projectile Prefab: " + EffectPath + " on " + SourceObjectName);
                HandleComplete();
                return;
            }

            Projectile = projectileGameObject.GetComponent<Projectile>();
            if (Projectile == null)
            {
                Logger.LogError("GAME", "Projectile is missing required component. " + projectileGameObject.name);
                // The cached object has no Projectile, so it is dropped from the cache. The effect
                // is still marked complete, so IsCompleted and CanYield report true instead of
                // leaving it pending.
                ResourceCache.UncacheResource(EffectPath);
                HandleComplete();
                return;
            }

            Projectile.CompleteSignal.AddListener(HandleProjectileComplete);

            // Only Hero origins override SourceLocation; any other origin type keeps the value
            // already set on the field.
            if (SourceLocationType == ProjectileOriginType.Hero)
            {
                SetSourceLocationFromHero();
            }

            var destroyer = new CachedObjectDestroyer(EffectPath, ResourceCache);
            Projectile.Fire(SourceLocation, TargetLocation, FlyingTime, destroyer);
        }

        private GameObject CreateProjectile()
        {
            // Returns null when nothing is cached for EffectPath or the cached object is not a
            // GameObject; no load is attempted here.
            var projectileInResourceCache = ResourceCache.GetCachedResource(EffectPath) as GameObject;
            if (projectileInResourceCache == null)
            {
                return null;
            }
            return ResourceInstantiator.InstantiatePrefabWithoutContextAdd(projectileInResourceCache, RootView);
        }

        private void HandleProjectileComplete()
        {
            // The listener is removed before completing, so a later signal from the same
            // projectile cannot complete this effect a second time.
            Projectile.CompleteSignal.RemoveListener(HandleProjectileComplete);
            HandleComplete();
        }

        private void HandleComplete()
        {
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        /// <summary>
        /// Yielding is allowed only once the effect has finished, the same condition IsCompleted
        /// uses.
        /// </summary>
        public override bool CanYield()
        {
            return IsComplete;
        }

        public CardView CardView { get { return SourceCardView; } }

        private void SetSourceLocationFromHero()
        {
            // Walks from the card to its owner id, then to that owner's PlayerView, then to the
            // hero avatar. SourceCardView must be set whenever the origin type is Hero.
            var ownerId = EntityUtils.GetOwnerId(SourceCardView.GetCardEntityId());
            var playerView = ViewMap.GetViewObject<PlayerView>(ownerId);

            var heroView = playerView.GetHeroView();
            SourceLocation = heroView.GetAvatar().GetHeroProjectilePosition();
        }
    }
}
