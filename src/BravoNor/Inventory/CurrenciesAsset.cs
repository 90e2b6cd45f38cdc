/*
 * Holds currency settings edited as a Unity ScriptableObject and converts them into a
 * CurrenciesConfig for JSON output. Overrides become a dictionary keyed by currency type,
 * CurrencyMappings become a dictionary keyed by group id, and Default becomes the fallback
 * setting. When a key appears twice, an error is logged and the later entry replaces the earlier
 * one.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Inventory
{
    [FsSerializePretty]
    [FsSerializeEnumAsString]
    public class CurrenciesAsset : ScriptableObject, JsonEnabledAssetProcessor, CurrenciesDataConverter
    {
        // Serializable
        public List<CurrencyOverrides> Overrides;
        public CurrencyConfig Default;
        public List<CurrencyGroupMapping> CurrencyMappings;

        [Serializable]
        // Serializable
        public class CurrencyOverrides
        {
            // Serializable
            public string CurrencyType;
            // Serializable
            public CurrencyConfig Config;
        }

        [Serializable]
        // Serializable
        public class CurrencyGroupMapping
        {
            // Serializable
            public string GroupId;
            // Serializable
            public List<Currency> Currencies;
        }

        /// <summary>
        /// Example: two overrides for the same currency type, the first allowing client updates and
        /// the second not, log one error and leave the second setting in place.
        /// </summary>
        public CurrenciesConfig ToCurrenciesConfig()
        {
            var configJson = new CurrenciesConfig();

            foreach (CurrencyOverrides currencyOverrides in Overrides)
            {
                string currency = currencyOverrides.CurrencyType;
                if(configJson.overrides.ContainsKey(currency))
                {
                    Debug.LogError(String.Format("Duplicate key {0} in currency overries", currency));
                }
                
                configJson.overrides[currency] = currencyOverrides.Config;
            }

            // Default is assigned by reference and replaces the empty CurrencyConfig that
            // CurrenciesConfig creates on construction.
            configJson.defaults = Default;

            foreach (CurrencyGroupMapping currencyGroupMapping in CurrencyMappings)
            {
                string key = currencyGroupMapping.GroupId;
                if(configJson.groups.ContainsKey(key))
                {
                    Debug.LogError(String.Format("Duplicate key {0} in currency groups", key));
                }

                configJson.groups[key] = currencyGroupMapping.Currencies;
            }

            return configJson;
        }

        /// <summary>
        /// Returns the object that ToCurrenciesConfig builds anew on each call.
        /// </summary>
        public object ToJsonObject()
        {
            return ToCurrenciesConfig();
        }
    }

    /// <summary>
    /// The per-currency setting that CurrencyUtilities.AllowsClientUpdates reads.
    /// </summary>
    [Serializable]
    public class CurrencyConfig
    {
        // serializable
        public bool allowClientUpdates;
    }
}
