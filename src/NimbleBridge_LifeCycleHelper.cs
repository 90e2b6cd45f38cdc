/*
 * Acts as a persistent Unity component that turns its inspector fields into a JSON configuration
 * at startup and then starts the bridge. After loading the configuration it calls the module
 * loaders and reports the application launch. Later it maps Unity focus, pause and quit callbacks
 * onto suspend, resume and quit notifications. Both the focus and pause callbacks go through
 * OnPause, which uses m_paused so that each change of state is reported only once.
 */
using System;
using UnityEngine;
using System.Threading;
using SimpleJSON;

public class NimbleBridge_LifeCycleHelper : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Application Settings
    /// </summary>
    public string bundleId;
    public string appName;
    public string appVersion;
    public string serverEnvironment;
    public bool defaultTrackingFlag = true;
    public string companyName;
    public string storagePath;
    public string logLevel;
    public string logFile;
    public int logMaxFileSize = -1;

    /// <summary>
    /// Holds the last pause state that was passed on. For example, if losing focus and then pausing
    /// both arrive with paused true, the second one is ignored.
    /// </summary>
    bool m_paused;

    void Awake()
    {
        //This object should remain in the scene on scene load.
        DontDestroyOnLoad(this);

        // The bundle ID, name, version and server environment are always written, even when empty.
        // Optional strings are added only when they are non-empty, so the JSON leaves them out
        // rather than storing a blank value.
        JSONClass obj = new JSONClass();
        obj[NimbleBridge_ApplicationConfiguration.NIMBLE_CONFIG_APP_BUNDLE_ID] = bundleId;
        obj[NimbleBridge_ApplicationConfiguration.NIMBLE_CONFIG_APP_NAME] = appName;
        obj[NimbleBridge_ApplicationConfiguration.NIMBLE_CONFIG_APP_VERSION] = appVersion;
        obj[NimbleBridge_ApplicationConfiguration.NIMBLE_CONFIG_SERVER_ENV] = serverEnvironment;
        if(!String.IsNullOrEmpty(companyName))
            obj[NimbleBridge_ApplicationConfiguration.NIMBLE_CONFIG_COMPANY_NAME] = companyName;
        obj[NimbleBridge_ApplicationConfiguration.NIMBLE_CONFIG_DEFAULT_TRACKING_FLAG] = new JSONData(defaultTrackingFlag);
        if(!String.IsNullOrEmpty(storagePath))
            obj[NimbleBridge_ApplicationConfiguration.NIMBLE_CONFIG_STORAGE_PATH] = storagePath;
        if(!String.IsNullOrEmpty(logLevel))
            obj[NimbleBridge_ApplicationConfiguration.NIMBLE_CONFIG_LOG_LEVEL] = logLevel;
        if(!String.IsNullOrEmpty(logFile))
            obj[NimbleBridge_ApplicationConfiguration.NIMBLE_CONFIG_LOG_FILE] = logFile;
        // -1 matches the field's initializer and means the size was not set. Any other value,
        // including 0, is written.
        if(logMaxFileSize != -1)
            obj[NimbleBridge_ApplicationConfiguration.NIMBLE_CONFIG_LOG_MAX_FILE_SIZE] = new JSONData(logMaxFileSize);

        // The configuration is loaded before the modules and the launch notification, so both of
        // those run after it.
        NimbleBridge_ApplicationConfiguration.LoadConfig(obj.ToString());

        NimbleBridge_ModuleLoader.LoadTracking2();
        NimbleBridge_ModuleLoader.LoadNexus2();
        NimbleBridge_ModuleLoader.LoadMessaging();
        NimbleBridge_ModuleLoader.LoadFriends2();

        (NimbleBridge_ApplicationLifeCycle.GetComponent() as NimbleBridge_ApplicationLifeCycle).NotifyApplicationLaunch(null);
    }

    void OnApplicationFocus(bool focusStatus)
    {
        NimbleBridge_Log.LOGVS("[Unity] NimbleBridge_LifeCycleHelper", "OnApplicationFocus(): " + focusStatus);

        // Losing focus counts as a pause, so focusStatus false becomes OnPause(true).
        OnPause(!focusStatus);
    }
    
    void OnApplicationPause(bool pauseStatus)
    {
        NimbleBridge_Log.LOGVS("[Unity] NimbleBridge_LifeCycleHelper", "OnApplicationPause(): " + pauseStatus);

        OnPause(pauseStatus);
    }

    void OnPause(bool paused)
    {
        // Only real changes get through, so a repeated true or false is ignored.
        if (paused != m_paused)
        {
            m_paused = paused;
            if (paused)
            {
                NimbleBridge_Log.LOGVS("[Unity] NimbleBridge_LifeCycleHelper", "OnPause(): Suspend scheduled on thread");
                // Suspend runs on a new thread so that the Unity callback returns without waiting
                // for it. Resume runs on the calling thread.
                Thread thread = new Thread(() => {
                    NimbleBridge_Log.LOGVS("[Unity] NimbleBridge_LifeCycleHelper", "OnPause(): Suspending...");
                    (NimbleBridge_ApplicationLifeCycle.GetComponent() as NimbleBridge_ApplicationLifeCycle).NotifyApplicationSuspend();
                });
                thread.Start();
            }
            else
            {
                NimbleBridge_Log.LOGVS("[Unity] NimbleBridge_LifeCycleHelper", "OnPause(): Resuming...");
                (NimbleBridge_ApplicationLifeCycle.GetComponent() as NimbleBridge_ApplicationLifeCycle).NotifyApplicationResume();
            }
        }
    }

    /// <summary>
    /// Quit is reported directly, whatever the current pause state is.
    /// </summary>
    void OnApplicationQuit()
    {
        NimbleBridge_Log.LOGVS("[Unity] NimbleBridge_LifeCycleHelper", "OnApplicationQuit()");
        (NimbleBridge_ApplicationLifeCycle.GetComponent() as NimbleBridge_ApplicationLifeCycle).NotifyApplicationQuit();
    }
}
