/*
 * Helpers that read a currency's client-update setting from CurrenciesConfig and that read or add
 * balances in string-keyed or enum-keyed dictionaries. The enum overloads convert with ToString,
 * so both forms use the same keys.
 */
using System.Collections.Generic;

namespace BravoNor.Inventory
{
    public static class CurrencyUtilities
    {
        /// <summary>
        /// An override takes precedence; a currency with no override falls back to
        /// defaults.allowClientUpdates.
        /// </summary>
        public static bool AllowsClientUpdates(string currency, CurrenciesConfig currenciesConfig)
        {
            return currenciesConfig.overrides.ContainsKey(currency) ? 
                currenciesConfig.overrides[currency].allowClientUpdates : 
                currenciesConfig.defaults.allowClientUpdates;
        }

        public static bool AllowsClientUpdates(Currency currency, CurrenciesConfig currenciesConfig)
        {
            return AllowsClientUpdates(currency.ToString(), currenciesConfig);
        }

        /// <summary>
        /// A currency missing from the dictionary yields 0, because TryGetValue leaves the out
        /// value at its default.
        /// </summary>
        public static int GetCurrentCurrencyBalance(string currency, Dictionary<string, int> currencyInventory)
        {
            int value;
            currencyInventory.TryGetValue(currency, out value);
            return value;
        }

        public static int GetCurrentCurrencyBalance(Currency currency, Dictionary<string, int> currencyInventory)
        {
            return GetCurrentCurrencyBalance(currency.ToString(), currencyInventory);
        }

        /// <summary>
        /// Creates the entry when it is absent and adds to it otherwise; for example, a balance of
        /// 5 with an amount of -2 gives 3. No lower bound is checked.
        /// </summary>
        public static void AddCurrencyToBalance(Dictionary<string, int> currencies, Currency currency, int amount)
        {
            var key = currency.ToString();
            if (!currencies.ContainsKey(key))
            {
                currencies[key] = amount;
            }
            else
            {
                currencies[key] += amount;
            }
        }
        
        public static void AddCurrencyToBalance(Dictionary<Currency, int> currencies, Currency currency, int amount)
        {
            if (!currencies.ContainsKey(currency))
            {
                currencies[currency] = amount;
            }
            else
            {
                currencies[currency] += amount;
            }
        }
    }
}
