/*
 * Translates localization keys with a dictionary that is loaded on first use from the path
 * FilePaths gives for the current language. Reload and LoadSpecificLanguage replace the dictionary
 * outright. Any exception from the reader yields an empty dictionary, and every key then counts as
 * missing.
 */
using System.Collections.Generic;
using BravoNor.Game;
using BravoNor.Application;

namespace BravoNor.Utilities
{
    public class LocalizationMapper
    {
        [Inject] public FilePaths FilePaths { private get; set; }
        [Inject] public LocalizedStringReader Reader { private get; set; }
        
        private Dictionary<string, string> LocalizedStrings;

        /// <summary>
        /// HasKey checks only the plain key and ignores "_PC" variants, so a key present only with
        /// that suffix reports false.
        /// </summary>
        public virtual bool HasKey(string sourceKey)
        {
            if (LocalizedStrings == null)
            {
                LocalizedStrings = LoadLocalizedStringsFromCurrentLanguageCode();
            }

            return LocalizedStrings.ContainsKey(sourceKey);
        }

        public virtual string TranslateString(string sourceString)
        {
            if (LocalizedStrings == null)
            {
                LocalizedStrings = LoadLocalizedStringsFromCurrentLanguageCode();
            }

            string localizedString;

            // check for PC only versions first
            if (DefineReader.GetInstance().IsWindows(true))
            {
                // On Windows, a "_PC" entry overrides the plain key: TranslateString("Start")
                // returns the value of "Start_PC" when that entry exists.
                if (LocalizedStrings.TryGetValue(sourceString + "_PC", out localizedString))
                {
                    return localizedString;
                }
            }

            bool foundInMap = LocalizedStrings.TryGetValue(sourceString, out localizedString);

            if (foundInMap)
            {
                return localizedString;
            }
            else
            {
                // A missing key comes back wrapped in markers rather than as null or an exception,
                // so "Start" becomes "!#Start#!".
                return "!#" + sourceString + "#!";
            }
        }

        public void Reload()
        {
            LocalizedStrings = LoadLocalizedStringsFromCurrentLanguageCode();
        }

        public void LoadSpecificLanguage(string languageCode)
        {
            LocalizedStrings = LoadLocalizedStringsFromLanguageCode(languageCode);
        }

        public Dictionary<string, string> LoadLocalizedStringsFromLanguageCode(string languageCode)
        {
            return LoadLocalizedStringsFile(FilePaths.GetLocalizedStringAssetPath(languageCode));
        }

        public Dictionary<string, string> LoadLocalizedStringsFromCurrentLanguageCode()
        {
            return LoadLocalizedStringsFile(FilePaths.GetLocalizedStringAssetPath());
        }

        private Dictionary<string, string> LoadLocalizedStringsFile(string filePath)
        {
            try
            {
                return Reader.ReadStrings(filePath);
            }
            catch (System.Exception)
            {
                return new Dictionary<string, string>();
            }
        }
    }
}
