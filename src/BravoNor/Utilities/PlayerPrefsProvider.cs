namespace BravoNor.Utilities
{
	/// <summary>
	/// Keyed player preferences kept on the device. A Get without a default returns the type's
	/// zero value for a missing key.
	/// </summary>
	public interface PlayerPrefsProvider
	{
		bool HasKey(string key);
		void DeleteKey(string key);
		void DeleteAll();
		int GetInt(string key);
		int GetInt(string key, int defaultValue);
		void SetInt(string key, int value);
		float GetFloat(string key);
		void SetFloat(string key, float value);
		bool GetBool(string key, bool defaultValue);
		void SetBool(string key, bool value);
	}
}
