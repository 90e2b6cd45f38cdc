/*
 * Resolves localized text through a replaceable ISocialLocalizer and turns config keys into string
 * ids with the injected config. The key-based overloads resolve the id and then delegate to the
 * string overloads. UpdateLocalizedStrings walks every Text and TextMeshPro UI component under a
 * root, including inactive ones, and replaces any text that is a known key with its translation.
 * Numbers are formatted locally rather than by the social localizer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{
    /*
        =============================================
        |   Localizer
        =============================================
    */
    // Controls localization and format depending on platform.
    public class Localizer : IxlaRia.ILocalizer
    {
        //
        //  Constructors
        //
        public Localizer()
        {
            // Starting with the null localizer lets every call work before a real one is set; it
            // reports no keys, so the safe lookups and UpdateLocalizedStrings leave text unchanged
            // until SetSocialLocalizerInterface supplies another.
            SocialLocalizerInterface = new NullSocialLocalizer();
        }

        //
        //  Properties
        //
        [Inject]
        public IIxlaRiaConfig IxlaRiaConfig
        {
            // The injected config can only be set from outside; here it is read only to turn
            // LocalizationConfigKey values into string ids.
            private get;
            set;
        }

        //
        //  Methods
        //
        public void SetSocialLocalizerInterface(ISocialLocalizer localizer)
        {
            // Replaces the backing localizer for all later calls; the value must not be null,
            // because every method dereferences it.
            SocialLocalizerInterface = localizer;
        }

        public bool HasLocalization(LocalizationConfigKey key)
        {
            string localizationKey = IxlaRiaConfig.GetLocalizationStringId(key);
            return (HasLocalization(localizationKey));
        }

        public bool HasLocalization(string key)
        {
            return (SocialLocalizerInterface.HasLocalizationKey(key));
        }

        public string GetLocalizedString(LocalizationConfigKey key)
        {
            string localizationKey = IxlaRiaConfig.GetLocalizationStringId(key);
            return (GetLocalizedString(localizationKey));
        }

        public string GetLocalizedString(string key)
        {
            // Unlike the safe variant, this leaves a missing key to the backing localizer; the
            // null localizer simply echoes the key.
            return (SocialLocalizerInterface.GetLocalizedString(key));
        }

        public string GetLocalizedStringSafe(LocalizationConfigKey key)
        {
            string localizationKey = IxlaRiaConfig.GetLocalizationStringId(key);
            return (GetLocalizedStringSafe(localizationKey));
        }

        public string GetLocalizedStringSafe(string key)
        {
            // Do our best, return the key as the string, if no localization exists
            if (SocialLocalizerInterface.HasLocalizationKey(key) == false)
            {
                return (key);
            }

            return (SocialLocalizerInterface.GetLocalizedString(key));
        }

        public string GetLocalizedNumber(int value)
        {
            // Uses int.ToString with the current culture and does not consult the social
            // localizer.
            return (value.ToString());
        }

        public string GetLocalizedDate(DateTime date, string dateTimeFormatParameter)
        {
            return (SocialLocalizerInterface.GetLocalizedDate(date, dateTimeFormatParameter));
        }

        public void UpdateLocalizedStrings(GameObject rootObject)
        {
            UpdateTextComponents(rootObject);
            UpdateTextMeshProComponents(rootObject);
        }

        /// <summary>
        /// Each Text component's current text is treated as a key. Only known keys are replaced,
        /// and the assignment is skipped when the translation equals the key. A second pass changes
        /// text again only if the translation is itself a key.
        /// </summary>
        private void UpdateTextComponents(GameObject rootObject)
        {
            // Search children including inactive children
            Text[] localStrings = rootObject.GetComponentsInChildren<Text>(true);

            for (int i = 0; i < localStrings.Length; i++)
            {
                if (SocialLocalizerInterface.HasLocalizationKey(localStrings[i].text) == true)
                {
                    string localizedText = SocialLocalizerInterface.GetLocalizedString(localStrings[i].text);

                    if (!String.Equals(localStrings[i].text, localizedText))
                    {
                        localStrings[i].text = localizedText;
                    }
                }
            }
        }

        /// <summary>
        /// Same pass as UpdateTextComponents, applied to TextMeshPro UI text.
        /// </summary>
        private void UpdateTextMeshProComponents(GameObject rootObject)
        {
            // Search children including inactive children
            TMPro.TextMeshProUGUI[] localStrings = rootObject.GetComponentsInChildren<TMPro.TextMeshProUGUI>(true);

            for (int i = 0; i < localStrings.Length; i++)
            {
                if (SocialLocalizerInterface.HasLocalizationKey(localStrings[i].text) == true)
                {
                    string localizedText = SocialLocalizerInterface.GetLocalizedString(localStrings[i].text);

                    if (!String.Equals(localStrings[i].text, localizedText))
                    {
                        localStrings[i].text = localizedText;
                    }
                }
            }
        }

        // Variables
        private ISocialLocalizer SocialLocalizerInterface;
    }
}
