/*
 * Caches four buff and debuff effect prefabs and hands them to the BuffCardEffectAnimation objects
 * it creates for cards. Precache starts four cache requests and counts them down, calling onCached
 * once the fourth finishes, whether it succeeded or not; a failed load leaves its field null.
 * CreateBuffAnimation copies the prefabs into the animation, except for a card in the opponent's
 * hand, which gets none. It then fills in the card id and stat deltas. OnDestroy drops the prefab
 * references.
 */
using BravoNor.Common;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    public class BuffComponent : MonoBehaviour, PrecacheableResource, BuffAnimationFactory
    {
        /// <summary>
        /// Public fields, so values set in the inspector replace these default resource paths.
        /// </summary>
        public string AttackBuffPrefabPath = "Prefabs/FX/figurine_buffAttack";
        public string AttackDebuffPrefabPath = "Prefabs/FX/figurine_debuffAttack";
        public string HealthBuffPrefabPath = "Prefabs/FX/figurine_buffHealth";
        public string HealthDebuffPrefabPath = "Prefabs/FX/figurine_debuffHealth";

        GameObject AttackBuffEffectResource;
        GameObject AttackDebuffEffectResource;
        GameObject HealthBuffEffectResource;
        GameObject HealthDebuffEffectResource;

        /// <summary>
        /// Cache requests still pending from the current Precache; reaching zero triggers the
        /// completion callback.
        /// </summary>
        int EffectLoadCount;

        public void OnDestroy() 
        {
            AttackBuffEffectResource = null;
            AttackDebuffEffectResource = null;
            HealthBuffEffectResource = null;
            HealthDebuffEffectResource = null;
        }

        public EffectAnimation CreateBuffAnimation(EffectAnimationFactory factory, LocalCardChecker localCardChecker, CardView card, int attackDelta, int healthDelta)
        {
            BuffCardEffectAnimation animation = factory.CreateEffectAnimation<BuffCardEffectAnimation>();
            // Cards in the local hand and cards elsewhere get the same prefabs; only the
            // opponent's hand is left without effects.
            if (localCardChecker.IsInLocalHand(card))
            {
                animation.AttackBuffEffectResource = AttackBuffEffectResource;
                animation.AttackDebuffEffectResource = AttackDebuffEffectResource;
                animation.HealthBuffEffectResource = HealthBuffEffectResource;
                animation.HealthDebuffEffectResource = HealthDebuffEffectResource;
            }
            else if (localCardChecker.IsInOpponentHand(card))
            {
                animation.AttackBuffEffectResource = null;
                animation.AttackDebuffEffectResource = null;
                animation.HealthBuffEffectResource = null;
                animation.HealthDebuffEffectResource = null;
            }
            else
            {
                animation.AttackBuffEffectResource = AttackBuffEffectResource;
                animation.AttackDebuffEffectResource = AttackDebuffEffectResource;
                animation.HealthBuffEffectResource = HealthBuffEffectResource;
                animation.HealthDebuffEffectResource = HealthDebuffEffectResource;
            }

            animation.CardId = card.GetCardEntityId();
            animation.AttackDelta = attackDelta;
            animation.HealthDelta = healthDelta;

            return animation;
        }

        public void Precache(ResourceCache cache, System.Action onCached)
        {
            // Set before any request is made, so a callback that fires immediately counts down
            // from 4 rather than 0.
            EffectLoadCount = 4;
            GetOrCacheAndStore(cache, AttackBuffPrefabPath, (GameObject go) => AttackBuffEffectResource = go, onCached);
            GetOrCacheAndStore(cache, AttackDebuffPrefabPath, (GameObject go) => AttackDebuffEffectResource = go, onCached);
            GetOrCacheAndStore(cache, HealthBuffPrefabPath, (GameObject go) => HealthBuffEffectResource = go, onCached);
            GetOrCacheAndStore(cache, HealthDebuffPrefabPath, (GameObject go) => HealthDebuffEffectResource = go, onCached);
        }

        /// <summary>
        /// Success stores the loaded object and then counts down; failure only counts down, so
        /// onAllCached still runs.
        /// </summary>
        void GetOrCacheAndStore(ResourceCache cache, string path, System.Action<GameObject> storeAction, System.Action onAllCached)
        {
            cache.CacheResource<GameObject>(path, (string receivedPath, bool success) =>
            {
                if (success)
                {
                    HandleResourceCached(cache, storeAction, receivedPath, onAllCached);
                }
                else
                {
                    HandleResourceCacheFailed(onAllCached);
                }
            }
        );
        }

        void HandleResourceCached(ResourceCache cache, System.Action<GameObject> storeAction, string resourcePath, System.Action onAllCached)
        {
            // The object is fetched by the path the cache reported back, then passed to the
            // field-setting lambda.
            storeAction((GameObject)cache.GetCachedResource(resourcePath));
            DecrementLoadCountAndDispatchIfDone(onAllCached);
        }

        void HandleResourceCacheFailed(System.Action onAllCached)
        {
            DecrementLoadCountAndDispatchIfDone(onAllCached);
        }

        void DecrementLoadCountAndDispatchIfDone(System.Action onAllCached)
        {
            // With four requests the count goes 4 to 3, 2, 1, then 0 on the last callback, which
            // fires onAllCached once.
            EffectLoadCount--;
            if (EffectLoadCount == 0)
                onAllCached();
        }
    }
}
