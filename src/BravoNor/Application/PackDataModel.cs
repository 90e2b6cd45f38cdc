/*
 * Generates booster pack contents for pack IDs from loaded pack definitions and maps pack IDs to
 * art asset names. Pack data comes from JSON through the injected factory or from a supplied
 * collection. Each generation run clones the local player's inventory and passes the clone, a
 * cached Random and the card data to the injected pack factory, so the real inventory object is
 * never handed over. GetRewards turns one generated pack into a list of non-hero card IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using ValidationAndParsing;

namespace BravoNor.Application
{
    public class PackDataModel
    {
        [Inject]
        public IPackFactory Factory { private get; set; }
        
        [Inject]
        public PackDataCollectionFactory PackCollectionFactory { private get; set; }

        [Inject]
        public ICardDataProvider CardDataProvider { private get; set; }
        
        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        protected PackDataCollection PackData;
        
        protected Random Random;
        
        protected Dictionary<string, string> PackArtMap = new Dictionary<string, string>();

        public virtual void SetPackData(string packJsonData)
        {
            PackData = PackCollectionFactory.CreatePackDataCollection(packJsonData);
        }
        
        public void SetPackDataCollection(PackDataCollection collection)
        {
            PackData = collection;
        }
        
        public PackDataCollection GetPackDataCollection()
        {
            return PackData;
        }

        /// <summary>
        /// Expects a top-level JSON object. Its entries are merged into the map, replacing existing
        /// keys and keeping the others, and any value that is not a string is stored as null.
        /// </summary>
        public void SetPackArtMapData(string loadedText)
        {
            var packArtData = (Dictionary<string, Object>)MiniJSON.Json.Deserialize(loadedText);
            foreach (var packIdArtKeyValuePair in packArtData)
            {
                PackArtMap[packIdArtKeyValuePair.Key] = packIdArtKeyValuePair.Value as string;
            }
        }

        public virtual string GetArtAsset(string packId)
        {
            // Throws KeyNotFoundException for a pack ID that SetPackArtMapData never loaded.
            return PackArtMap[packId];
        }

        public virtual List<int> GetRewards(string packId)
        {
            var savedCardIds = new List<int>();
            
            // A null or empty ID yields an empty list without touching the inventory or the pack
            // factory.
            if (string.IsNullOrEmpty(packId)) {
                return savedCardIds;
            }
            
            var clonedPlayerInventory = PlayerInventoryHolder.GetLocalPlayerInventory().Clone();
            
            var unopenedPack = GenerateUnopenedBoosterPack(packId, clonedPlayerInventory);
            
            if (unopenedPack == null || unopenedPack.Contents == null) { 
                return savedCardIds; 
            }
            
            foreach (var boosterPackContent in unopenedPack.Contents)
            {
                // Hero entries are left out, so a pack holding only heroes gives an empty list;
                // each remaining Id is converted with Convert.ToInt32.
                if (boosterPackContent == null || boosterPackContent.IsHero) {
                    continue;
                }
                int cardId = Convert.ToInt32(boosterPackContent.Id);
                savedCardIds.Add(cardId);
            }
            
            return savedCardIds;
        }
        
        private UnopenedBoosterPack GenerateUnopenedBoosterPack(string packId, PlayerInventory cloneOfPlayerInventory)
        {
            PackDefinition def = PackData.Lookup(packId);

            // An unknown pack ID gives null rather than an error, and GetRandom supplies the
            // shared Random.
            return (def != null)
                ? Factory.BuildPack(CardDataProvider, GetRandom(), def, cloneOfPlayerInventory)
                : null;
        }

        public virtual List<UnopenedBoosterPack> GenerateUnopenedBoosterPacks(IList<string> packIds)
        {
            PlayerInventory cloneOfPlayerInventory = PlayerInventoryHolder.GetLocalPlayerInventory().Clone();
            return GenerateUnopenedBoosterPacks(packIds, cloneOfPlayerInventory);
        }
        
        public virtual List<UnopenedBoosterPack> GenerateUnopenedBoosterPacks(IList<string> packIds, PlayerInventory cloneOfPlayerInventory)
        {
            // The result has one entry per ID in input order, and unknown IDs add null so indexes
            // stay aligned with packIds. Every pack in the batch is built against the same
            // inventory clone.
            var unopenedPacks = new List<UnopenedBoosterPack>(packIds.Count);

            for (int i = 0; i < packIds.Count; i++)
            {
                unopenedPacks.Add(GenerateUnopenedBoosterPack(packIds[i], cloneOfPlayerInventory));
            }

            return unopenedPacks;
        }
        
        /// <summary>
        /// Gets a cached instance of Random if one exists, otherwise creates one and caches it.
        /// </summary>
        private Random GetRandom()
        {
            // Caching a random instead of creating one on the fly solves issues where creating multiple
            // randoms may obtain the same value
            return Random ?? (Random = new Random());
        }
    }
}
