/*
 * A settings client set up with a key provider and updated through Update; it exposes a strange
 * RefreshSignal, the underlying GATSClient, a local file path and sampling values.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public interface GatsClientInterface
	{
		Signal RefreshSignal { get; }
		void Initialize(BravoNor.Game.GatsKeyProvider keyProvider);
		bool IsInitialized();
		void Update();
		LanroNix.Utilities.GATSClient GetGats();
		string GetLocalFilePath();
		double GetSamplingValueFor(string key);
		/// <summary>
		/// Each typed getter, plain or environment-scoped, takes a key plus a fallback default of
		/// the same type.
		/// </summary>
		float GetFloatProperty(string key, float defaultValue);
		int GetIntegerProperty(string key, int defaultValue);
		bool GetBooleanProperty(string key, bool defaultValue);
		string GetStringProperty(string key, string defaultValue);
		string GetEnvironmentStringProperty(string key, string defautValue);
		int GetEnvironmentIntegerProperty(string key, int defautValue);
		bool GetEnvironmentBooleanProperty(string key, bool defautValue);
	}
}
