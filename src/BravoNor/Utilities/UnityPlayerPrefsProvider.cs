/*
 * Passes each PlayerPrefsProvider call straight to Unity's PlayerPrefs, so values live in Unity's
 * storage under the given keys.
 */
using UnityEngine;

namespace BravoNor.Utilities
{
	/// <summary>
	/// PlayerPrefsProvider over Unity's PlayerPrefs. A bool is stored as the int 1 or 0.
	/// </summary>
	public class UnityPlayerPrefsProvider : PlayerPrefsProvider
	{
		public bool HasKey(string key)
		{
			return PlayerPrefs.HasKey(key);
		}

		public void DeleteKey(string key)
		{
			PlayerPrefs.DeleteKey(key);
		}

		public void DeleteAll()
		{
			PlayerPrefs.DeleteAll();
		}

		public int GetInt(string key)
		{
			// Unity returns 0 for a missing key here.
			return PlayerPrefs.GetInt(key);
		}

		public int GetInt(string key, int defaultValue)
		{
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}

		public float GetFloat(string key)
		{
			return PlayerPrefs.GetFloat(key);
		}

		public void SetFloat(string key, float value)
		{
			PlayerPrefs.SetFloat(key, value);
		}

		public bool GetBool(string key, bool defaultValue)
		{
			// The default is stored as 1 or 0 before the lookup, so a missing key reads back as
			// the default. Any nonzero int reads as true, so a key set with SetInt(key, 5) gives
			// true.
			return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
		}

		public void SetBool(string key, bool value)
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
		}
	}
}
