/*
 * Forwards PlayerPrefsInterface calls to Unity's PlayerPrefs. The one-argument GetString returns
 * an empty string for a missing key, and Save writes pending changes to disk.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public class UnityPlayerPrefs : PlayerPrefsInterface
    {
        public void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }
        public string GetString(string key)
        {
            return PlayerPrefs.GetString(key);
        }
        public string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }
        public void Save()
        {
            PlayerPrefs.Save();
        }
    }
}
