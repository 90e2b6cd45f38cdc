/*
 * Wraps a client set up through Init with a user id, game id and API key. It reports real-money
 * and in-game purchases, a gameplay node event and user property updates, requests a user
 * resources diff, exposes an Initialized flag, and prepares for an identity change.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Swrve
{
    public interface IHeroesSwrveComponent
    {
        void Init( string userId, int gameId, string apiKey );
        void RealMoneyInAppPurchase( string sku, string currency, int quantity, double price );
        void Purchase( string item, string currency, int quantity, int price );
        void EventGameplayNodeStarted();
        void EventUserUpdate( Dictionary<string, string> userProperties );
        /// <summary>
        /// onResult takes two nested string dictionaries and a string; onError takes the exception.
        /// </summary>
        void GetUserResourcesDiff( Action<Dictionary<string, Dictionary<string, string>>, Dictionary<string, Dictionary<string, string>>, string> onResult, Action<Exception> onError );
        bool Initialized { get; }
        void PrepareForIdentityChange(Action onCompletion);
    }
}
