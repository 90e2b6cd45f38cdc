// Stands in for the maker's remote settings client (GATS) in LanroNix.Utilities. A plain stand-in:
// it fetches nothing from a server; its settings are the ones kept in its local file, as a device
// holds them after a fetch: {"properties": {key: value}, "throttles": {key: {"value": number}}}.
// Update reads the file when it is new or changed and then raises RefreshEvent.
using System;
using System.Collections;
using System.Globalization;
using System.IO;

namespace LanroNix.Utilities
{
	public class GATSClient
	{
		private readonly ILog logger;
		private readonly string localFilePath;
		private Hashtable properties = new Hashtable();
		private Hashtable throttles = new Hashtable();
		private DateTime readStamp;
		private bool read;

		// persistentDirectory is the full path of the local settings file. The file name, the game's
		// network client (http) and the server address (gatsUrl) go unused: nothing is fetched.
		public GATSClient(string inGameThrottleFile, object http, ILog logger, string gatsUrl, string persistentDirectory)
		{
			this.logger = logger;
			localFilePath = persistentDirectory;
		}

		public event EventHandler RefreshEvent;

		public bool IsInitialized()
		{
			return read;
		}

		public void Update()
		{
			DateTime stamp = File.Exists(localFilePath) ? File.GetLastWriteTimeUtc(localFilePath) : DateTime.MinValue;
			if (read && stamp == readStamp)
			{
				return;
			}
			readStamp = stamp;
			Load();
			read = true;
			EventHandler refreshed = RefreshEvent;
			if (refreshed != null)
			{
				refreshed(this, EventArgs.Empty);
			}
		}

		private void Load()
		{
			properties = new Hashtable();
			throttles = new Hashtable();
			if (!File.Exists(localFilePath))
			{
				logger.Debug("GATS: no settings file at " + localFilePath + "; every lookup gives its default.");
				return;
			}
			bool parsed;
			var settings = JSON.JsonDecode(File.ReadAllText(localFilePath), out parsed) as Hashtable;
			if (!parsed || settings == null)
			{
				logger.Error("GATS: settings file " + localFilePath + " is not a JSON object; it is ignored.");
				return;
			}
			properties = settings["properties"] as Hashtable ?? new Hashtable();
			throttles = settings["throttles"] as Hashtable ?? new Hashtable();
		}

		public bool ContainsProperty(string key)
		{
			return key != null && properties.ContainsKey(key);
		}

		// An unknown throttle gives 0, which is off for every user.
		public double GetSamplingValueFor(string key)
		{
			var throttle = key == null ? null : throttles[key] as Hashtable;
			if (throttle == null || !throttle.ContainsKey("value"))
			{
				return 0;
			}
			return Convert.ToDouble(throttle["value"], CultureInfo.InvariantCulture);
		}

		public float GetFloatProperty(string key, float defaultValue)
		{
			object value = Find(key);
			return IsNumber(value) ? Convert.ToSingle(value, CultureInfo.InvariantCulture) : ParseOr(value, defaultValue, s => float.Parse(s, CultureInfo.InvariantCulture));
		}

		public int GetIntegerProperty(string key, int defaultValue)
		{
			object value = Find(key);
			return IsNumber(value) ? Convert.ToInt32(value, CultureInfo.InvariantCulture) : ParseOr(value, defaultValue, s => int.Parse(s, CultureInfo.InvariantCulture));
		}

		public bool GetBooleanProperty(string key, bool defaultValue)
		{
			object value = Find(key);
			return value is bool ? (bool)value : ParseOr(value, defaultValue, bool.Parse);
		}

		public string GetStringProperty(string key, string defaultValue)
		{
			object value = Find(key);
			if (value == null)
			{
				return defaultValue;
			}
			return value is string ? (string)value : Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		public Hashtable DebugGetProperties()
		{
			return properties;
		}

		public Hashtable DebugGetThrottles()
		{
			return throttles;
		}

		private object Find(string key)
		{
			return key == null ? null : properties[key];
		}

		private static bool IsNumber(object value)
		{
			return value is double || value is int || value is long || value is float;
		}

		private T ParseOr<T>(object value, T defaultValue, Func<string, T> parse)
		{
			var text = value as string;
			if (text == null)
			{
				return defaultValue;
			}
			try
			{
				return parse(text);
			}
			catch (FormatException)
			{
				logger.Warning("GATS: property value '" + text + "' is not a " + typeof(T).Name + "; the default is used.");
				return defaultValue;
			}
			catch (OverflowException)
			{
				return defaultValue;
			}
		}
	}
}
