/*
 * Settings store for the social layer, extending ICarrotConfig, with three separate keyspaces:
 * localization string ids, prefab paths and general values. Values go in through bulk dictionaries
 * or single Set calls. They are read back as strings or as bool, int, long or float, alongside
 * four settable runtime flags.
 */
using System.Collections;
using System.Collections.Generic;
using Carrot;

namespace IxlaRia
{
    public interface IIxlaRiaConfig : ICarrotConfig
    {
        void Initialize();

        /// <summary>
        /// Every bulk and single setter defaults overwriteExisting to true, so a caller has to pass
        /// false explicitly to get the other behaviour.
        /// </summary>
        void SetLocalizationStringIds(IDictionary<LocalizationConfigKey, string> locStrings, bool overwriteExisting = true);
        void SetPrefabPathStrings(IDictionary<PrefabPathConfigKey, string> prefabPathStrings, bool overwriteExisting = true);
        void SetGeneralConfig(IDictionary<GeneralConfigKey, object> configMap, bool overwriteExisting = true);
        
        // setters
        void Set(LocalizationConfigKey key, object value, bool overwriteExisting = true);
        void Set(PrefabPathConfigKey key, object value, bool overwriteExisting = true);
        /// <summary>
        /// General values are taken as object, while the getters below return typed results.
        /// </summary>
        void Set(GeneralConfigKey key, object value, bool overwriteExisting = true);
        
        // getters
        string GetLocalizationStringId(LocalizationConfigKey key);
        string GetPrefabPath(PrefabPathConfigKey key);
        string Get(GeneralConfigKey key);
        bool GetBool(GeneralConfigKey key);
        int GetInt(GeneralConfigKey key);
        /// <summary>
        /// Only GetInt has a second overload keyed by a plain string.
        /// </summary>
        int GetInt(string key);
        long GetLong(GeneralConfigKey key);
        float GetFloat(GeneralConfigKey key);

        bool SocialSystemEnabled { get; set; }

        bool IsAppSoftRestarting { get; set; }

        bool HasAppMigrated { get; set; }

        FetchSocialDataType TypeOfSocialDataToFetch { get; set; }
    }
}
