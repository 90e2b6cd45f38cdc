using System;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Swrve
{
    /// <summary>
    /// The A/B test service's component on the root view. No such service is reached from here:
    /// it records the user it was started for, holds no campaign resources and sends no events.
    /// </summary>
    public class HeroesSwrveComponent : MonoBehaviour, IHeroesSwrveComponent
    {
        private string UserId;

        public bool Initialized { get; private set; }

        public void Init(string userId, int gameId, string apiKey)
        {
            UserId = userId;
            Initialized = true;
        }

        public void RealMoneyInAppPurchase(string sku, string currency, int quantity, double price)
        {
        }

        public void Purchase(string item, string currency, int quantity, int price)
        {
        }

        public void EventGameplayNodeStarted()
        {
        }

        public void EventUserUpdate(Dictionary<string, string> userProperties)
        {
        }

        public void GetUserResourcesDiff(Action<Dictionary<string, Dictionary<string, string>>, Dictionary<string, Dictionary<string, string>>, string> onResult, Action<Exception> onError)
        {
            if (!Initialized)
            {
                onError(new InvalidOperationException("Not initialized"));
                return;
            }
            onResult(new Dictionary<string, Dictionary<string, string>>(), new Dictionary<string, Dictionary<string, string>>(), "{}");
        }

        /// <summary>
        /// Forgets the user, so Init must run again for the next identity.
        /// </summary>
        public void PrepareForIdentityChange(Action onCompletion)
        {
            UserId = null;
            Initialized = false;
            onCompletion();
        }
    }
}
