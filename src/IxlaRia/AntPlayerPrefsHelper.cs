/*
 * Wraps Unity PlayerPrefs so that each getter writes the given default into storage the first time
 * a key is missing, and each setter saves at once. Booleans are stored as ints: 1 for true and 0
 * for false.
 */
using UnityEngine;

namespace IxlaRia
{
	public class AntPlayerPrefsHelper
	{
		/// <summary>
		/// A missing key is written and saved with defaultValue first. Later reads then return that
		/// stored value, even if a different default is passed.
		/// </summary>
		public static int GetInt(string key, int defaultValue)
		{
			if (!global::UnityEngine.PlayerPrefs.HasKey(key))
			{
				AntPlayerPrefsHelper.SetInt(key, defaultValue);
			}
			return global::UnityEngine.PlayerPrefs.GetInt(key);
		}
		public static void SetInt(string key, int value)
		{
			global::UnityEngine.PlayerPrefs.SetInt(key, value);
			// Save runs on every write, so each set call costs one write to disk.
			global::UnityEngine.PlayerPrefs.Save();
		}
		public static bool GetBool(string key, bool defaultValue)
		{
			// Any non-zero stored int reads as true, so a key holding 5 returns true.
			return AntPlayerPrefsHelper.GetInt(key, (!defaultValue) ? 0 : 1) != 0;
		}
		public static void SetBool(string key, bool value)
		{
			AntPlayerPrefsHelper.SetInt(key, (!value) ? 0 : 1);
		}
		public static float GetFloat(string key, float defaultValue)
		{
			if (!global::UnityEngine.PlayerPrefs.HasKey(key))
			{
				AntPlayerPrefsHelper.SetFloat(key, defaultValue);
			}
			return global::UnityEngine.PlayerPrefs.GetFloat(key);
		}
		public static void SetFloat(string key, float value)
		{
			global::UnityEngine.PlayerPrefs.SetFloat(key, value);
			global::UnityEngine.PlayerPrefs.Save();
		}
		public static string GetString(string key, string defaultValue)
		{
			if (!global::UnityEngine.PlayerPrefs.HasKey(key))
			{
				AntPlayerPrefsHelper.SetString(key, defaultValue);
			}
			return global::UnityEngine.PlayerPrefs.GetString(key);
		}
		public static void SetString(string key, string value)
		{
			global::UnityEngine.PlayerPrefs.SetString(key, value);
			global::UnityEngine.PlayerPrefs.Save();
		}
	}
}
