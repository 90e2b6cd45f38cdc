// Stands in for the platform SDK's (Nimble) device and app services: lifecycle, application and
// Synergy environment, network status, tracking, push, notification center. A plain stand-in that
// lets the game run: it keeps what it is told and reports this machine as online.
using System;
using System.Collections.Generic;

public class NimbleBridge_ApplicationLifeCycle
{
	private static readonly NimbleBridge_ApplicationLifeCycle instance = new NimbleBridge_ApplicationLifeCycle();

	public enum Stage { NOT_LAUNCHED, RUNNING, SUSPENDED, QUIT }

	public Stage CurrentStage { get; private set; }

	public static NimbleBridge_ApplicationLifeCycle GetComponent()
	{
		return instance;
	}

	public void NotifyApplicationLaunch(string launchUrl)
	{
		CurrentStage = Stage.RUNNING;
	}

	public void NotifyApplicationSuspend()
	{
		CurrentStage = Stage.SUSPENDED;
	}

	public void NotifyApplicationResume()
	{
		CurrentStage = Stage.RUNNING;
	}

	public void NotifyApplicationQuit()
	{
		CurrentStage = Stage.QUIT;
	}
}

public class NimbleBridge_ApplicationEnvironment
{
	private static readonly NimbleBridge_ApplicationEnvironment instance = new NimbleBridge_ApplicationEnvironment();

	public static NimbleBridge_ApplicationEnvironment GetComponent()
	{
		return instance;
	}

	// The stand-in holds no account, so there is nothing to refresh.
	public void RefreshAgeCompliance()
	{
	}

	// The age the platform has on record for the player: 0, none.
	public int GetAgeCompliance()
	{
		return 0;
	}
}

// The device and install ids the platform gives out; the stand-in makes one of each per install run.
public class NimbleBridge_SynergyEnvironment
{
	private static readonly NimbleBridge_SynergyEnvironment instance = new NimbleBridge_SynergyEnvironment();
	private readonly string eaDeviceId = Guid.NewGuid().ToString("N");

	public static NimbleBridge_SynergyEnvironment GetComponent()
	{
		return instance;
	}

	public string GetEADeviceId()
	{
		return eaDeviceId;
	}

	public string GetSynergyId()
	{
		return NimbleBridge_SynergyIdManager.GetComponent().GetSynergyId();
	}
}

public class NimbleBridge_SynergyIdManager
{
	private static readonly NimbleBridge_SynergyIdManager instance = new NimbleBridge_SynergyIdManager();
	private readonly string synergyId = Guid.NewGuid().ToString("N");

	public static NimbleBridge_SynergyIdManager GetComponent()
	{
		return instance;
	}

	public string GetSynergyId()
	{
		return synergyId;
	}
}

public class NimbleBridge_Network
{
	public enum NimbleBridge_Network_Status
	{
		STATUS_UNKNOWN,
		STATUS_NONE,
		STATUS_DEAD,
		STATUS_OK
	}

	private static readonly NimbleBridge_Network instance = new NimbleBridge_Network();

	public static NimbleBridge_Network GetComponent()
	{
		return instance;
	}

	// This machine's network is up (the game's servers stand on it).
	public NimbleBridge_Network_Status GetNetworkStatus()
	{
		return NimbleBridge_Network_Status.STATUS_OK;
	}

	public bool IsNetworkWifi()
	{
		return true;
	}
}

// Telemetry: keeps the events it is sent.
public class NimbleBridge_Tracking
{
	private static readonly NimbleBridge_Tracking instance = new NimbleBridge_Tracking();
	private readonly List<KeyValuePair<string, Dictionary<string, string>>> events = new List<KeyValuePair<string, Dictionary<string, string>>>();
	private readonly Dictionary<string, string> sessionValues = new Dictionary<string, string>();

	public static NimbleBridge_Tracking GetComponent()
	{
		return instance;
	}

	// On until the game turns it off, as the SDK's default tracking flag is.
	private bool enabled = true;

	public bool Enabled
	{
		get { return enabled; }
	}

	public IList<KeyValuePair<string, Dictionary<string, string>>> Events
	{
		get { return events.AsReadOnly(); }
	}

	public void SetEnabled(bool enabled)
	{
		this.enabled = enabled;
	}

	public void LogEvent(string type, Dictionary<string, string> parameters)
	{
		if (Enabled)
		{
			events.Add(new KeyValuePair<string, Dictionary<string, string>>(type, new Dictionary<string, string>(parameters ?? new Dictionary<string, string>())));
		}
	}

	public void AddCustomSessionValue(string key, string value)
	{
		sessionValues[key] = value;
	}
}

// Push notifications: there is no push service, so registration never completes.
public class NimbleBridge_PushTNG
{
	public delegate void OnRegistrationSuccessDelegate(int code, string message);
	public delegate void OnConnectionErrorDelegate(int code, string message);
	public delegate void OnTrackingSuccessDelegate(int code, string message);
	public delegate void OnGetInAppSuccessDelegate(int code, string message);

	public enum DisabledReason
	{
		OPT_OUT
	}

	private static readonly NimbleBridge_PushTNG instance = new NimbleBridge_PushTNG();

	public static NimbleBridge_PushTNG GetComponent()
	{
		return instance;
	}

	public void Start(string userAlias, double dateOfBirth, bool sandbox,
		OnRegistrationSuccessDelegate registrationSuccess, OnConnectionErrorDelegate connectionError,
		OnTrackingSuccessDelegate trackingSuccess, OnGetInAppSuccessDelegate getInAppSuccess)
	{
	}

	public void StartDisabled(string userAlias, double dateOfBirth, DisabledReason reason, bool sandbox,
		OnRegistrationSuccessDelegate registrationSuccess, OnConnectionErrorDelegate connectionError,
		OnTrackingSuccessDelegate trackingSuccess, OnGetInAppSuccessDelegate getInAppSuccess)
	{
	}
}

public class NimbleBridge_NotificationListener
{
	private readonly NotificationCallback callback;

	public NimbleBridge_NotificationListener(NotificationCallback callback)
	{
		this.callback = callback;
	}

	internal void Notify(string name, Dictionary<string, object> userData)
	{
		callback(name, userData, this);
	}
}

// Named notifications the SDK broadcasts to registered listeners.
public static class NimbleBridge_NotificationCenter
{
	private static readonly Dictionary<string, List<NimbleBridge_NotificationListener>> listeners = new Dictionary<string, List<NimbleBridge_NotificationListener>>();

	public static void RegisterListener(string name, NimbleBridge_NotificationListener listener)
	{
		List<NimbleBridge_NotificationListener> named;
		if (!listeners.TryGetValue(name, out named))
		{
			listeners[name] = named = new List<NimbleBridge_NotificationListener>();
		}
		if (!named.Contains(listener))
		{
			named.Add(listener);
		}
	}

	public static void UnregisterListener(NimbleBridge_NotificationListener listener)
	{
		foreach (List<NimbleBridge_NotificationListener> named in listeners.Values)
		{
			named.Remove(listener);
		}
	}

	internal static void Post(string name, Dictionary<string, object> userData)
	{
		List<NimbleBridge_NotificationListener> named;
		if (listeners.TryGetValue(name, out named))
		{
			foreach (NimbleBridge_NotificationListener listener in named.ToArray())
			{
				listener.Notify(name, userData);
			}
		}
	}
}

public class NimbleBridge_NetworkConnectionHandle
{
}

public class NimbleBridge_SynergyNetworkConnectionHandle
{
}

public class NimbleBridge_SynergyRequest
{
}
