/*
 * Declares an invalidatable store offers service that starts an asynchronous load of persistent
 * offers and takes callbacks that receive a StoreOffers value.
 */
using System;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Utilities;
using BravoNor.Quests;
using UnityEngine;
using BravoNor.Engine;
using BravoNor.Core.Utilities;

namespace BravoNor.Store
{
    public interface StoreOffersService : Invalidatable
    {
        // Async download of all data
        void LoadPersistentStoreOffersAsync();
        void WhenOffersAreAvailable( Action<StoreOffers> action );
    }
}
