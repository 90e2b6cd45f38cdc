/*
 * Holds the key names for the application configuration and typed lookups that read values back
 * through the native NimbleCInterface library. NimbleBridge_LifeCycleHelper builds a JSON document
 * with these keys and passes it to LoadConfig. Each GetConfigValue overload is picked by the C#
 * type of its out argument, and it calls the matching native getter, returning that call's bool
 * result unchanged.
 */
using System.Runtime.InteropServices;

public class NimbleBridge_ApplicationConfiguration {

	/// <summary>
	/// These strings are the JSON keys written in NimbleBridge_LifeCycleHelper.Awake and the names
	/// passed to the native getters, so changing one changes both sides at once.
	/// </summary>
	public const string NIMBLE_CONFIG_APP_BUNDLE_ID = "ApplicationBundleId";
	public const string NIMBLE_CONFIG_APP_NAME = "ApplicationName";
	public const string NIMBLE_CONFIG_APP_VERSION = "ApplicationVersion";

	/**
	 * Which Nimble server environment to use.
	 */
	public const string NIMBLE_CONFIG_SERVER_ENV = "NimbleConfiguration";

	/**
	 * The company's name (optional)
	 */
	public const string NIMBLE_CONFIG_COMPANY_NAME = "CompanyName";

	/**
	 * Enable tracking of users by default? (optional)
	 */
	public const string NIMBLE_CONFIG_DEFAULT_TRACKING_FLAG = "DefaultTrackingEnableFlag";

	/**
	 * Location for storage of game data (optional)
	 */
	public const string NIMBLE_CONFIG_STORAGE_PATH = "StoragePath";

	/**
	 * Log level (optional)
	 */
	public const string NIMBLE_CONFIG_LOG_LEVEL = "LogLevel";

	/**
	 * Log file name (full path; optional)
	 */
	public const string NIMBLE_CONFIG_LOG_FILE = "LogFile";

	/**
	 * Max Log file size (in KB; optional)
	 */
	public const string NIMBLE_CONFIG_LOG_MAX_FILE_SIZE = "LogMaxFileSize";

	/// <summary>
	/// The key string is marshalled to native code under default P/Invoke rules, and the value
	/// comes back through the out argument.
	/// </summary>
	[DllImport("NimbleCInterface")]
	private static extern bool NimbleBridge_ApplicationConfiguration_getConfigValueInt(string configName, out int oValue);
	
	[DllImport("NimbleCInterface")]
	private static extern bool NimbleBridge_ApplicationConfiguration_getConfigValueDouble(string configName, out double oValue);
	
	[DllImport("NimbleCInterface")]
	private static extern bool NimbleBridge_ApplicationConfiguration_getConfigValueBool(string configName, out bool oValue);
	
	[DllImport("NimbleCInterface")]
	private static extern bool NimbleBridge_ApplicationConfiguration_getConfigValueString(string configName, out string oValue);

	public NimbleBridge_ApplicationConfiguration () {

	}

	private static void NimbleBridge_ApplicationConfiguration_loadConfig(string jsonString)
	{
	}
	
	public static void LoadConfig(string jsonString)
	{
		NimbleBridge_ApplicationConfiguration_loadConfig (jsonString);
	}
	
	/// <summary>
	/// The returned bool comes straight from the native call, and oValue holds whatever that call
	/// wrote back.
	/// </summary>
	public static bool GetConfigValue(string configName, out int oValue)
	{
		return NimbleBridge_ApplicationConfiguration_getConfigValueInt (configName, out oValue);
	}
	
	public static bool GetConfigValue(string configName, out double oValue)
	{
		return NimbleBridge_ApplicationConfiguration_getConfigValueDouble (configName, out oValue);
	}
	
	public static bool GetConfigValue(string configName, out bool oValue)
	{
		return NimbleBridge_ApplicationConfiguration_getConfigValueBool (configName, out oValue);
	}
	
	/// <summary>
	/// The out string is marshalled back from native memory under default P/Invoke rules for an out
	/// string.
	/// </summary>
	public static bool GetConfigValue(string configName, out string oValue)
	{
		return NimbleBridge_ApplicationConfiguration_getConfigValueString (configName, out oValue);
	}
}
