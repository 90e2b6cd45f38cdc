/*
 * String key-value preference store with an optional default and a Save call.
 */
namespace BravoNor.Game
{
	public interface PlayerPrefsInterface
	{
		void SetString(string key, string value);

		string GetString(string key);

		string GetString(string key, string defaultValue);

		void Save();
	}
}
