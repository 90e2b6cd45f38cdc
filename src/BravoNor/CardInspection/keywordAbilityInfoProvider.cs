/*
 * Builds a keyword ability's description by forming a faction-specific localization key,
 * translating it, converting its inline text tags and filling in a numeric parameter.
 */
using System;

using BravoNor.Engine;
using BravoNor.Utilities;

namespace BravoNor.CardInspection
{
    public class KeywordAbilityInfoProvider
    {
        private const string KEYWORD_ABILITY_LOCKEY_FORMAT_STRING_ZOMBIES = "ability_desc_zombies_{0}";
        private const string KEYWORD_ABILITY_LOCKEY_FORMAT_STRING_PLANTS = "ability_desc_plants_{0}";

        [Inject]
        public InlineTextTagConverter InlineTextTagConverter { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        private string GetLocKeyForKeyword(string keywordAbility, FactionType faction)
        {
            // Any faction other than Plants uses the zombies format. For example, keyword "Frenzy"
            // with Plants gives "ability_desc_plants_frenzy".
            return String.Format(faction == FactionType.Plants ? KEYWORD_ABILITY_LOCKEY_FORMAT_STRING_PLANTS : KEYWORD_ABILITY_LOCKEY_FORMAT_STRING_ZOMBIES, keywordAbility.ToLower());
        }

        public string GetKeywordDescription(string keywordAbility, FactionType faction, int parameter)
        {
            string keywordLocKey = GetLocKeyForKeyword(keywordAbility, faction);
            string keywordDesc = LocalizationMapper.TranslateString(keywordLocKey);
            string keywordDescInlineTagsConverted = InlineTextTagConverter.Convert(keywordDesc);
            // The parameter replaces {0} in the converted text, so the translation must supply
            // that placeholder.
            return String.Format(keywordDescInlineTagsConverted, parameter);
        }
    }
}
