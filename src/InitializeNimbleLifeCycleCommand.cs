/*
 * Starts the Nimble SDK at launch. Build info is turned into parameters, then into a JSON
 * configuration; optional entries are left out when empty or at their -1 sentinel. The steps run
 * in order: the configuration is loaded, then four modules, and the launch notice is sent last.
 */
using BravoNor.Engine;
using BravoNor.Multiplayer.Config;
using SimpleJSON;

public class NimbleLifeCycleParameters
{
    public string BundleId;
    public string AppName;
    public string AppVersion;
    public string ServerEnvironment;
    public string CompanyName;
    /// <summary>
    /// Always written to the JSON, unlike the optional string entries.
    /// </summary>
    public bool DefaultTrackingFlag = true;
    public string StoragePath;
    public string LogLevel;
    public string LogFile;
    /// <summary>
    /// -1 means no limit is set, and the key is then omitted.
    /// </summary>
    public int LogMaxFileSize = -1;
}

public class InitializeNimbleLifeCycleCommand : BravoNor.Application.TimedCommand
{
    [Inject]
    public BravoNor.Multiplayer.Config.BuildInfoProvider BuildInfoProvider { get; set; }

    protected override void OnExecute()
    {
        NimbleLifeCycleParameters nimbleLifeCycleParameters = CreateLifeCycleParameters();

        JSONClass jsonObject = new JSONClass();
        jsonObject["ApplicationBundleId"] = nimbleLifeCycleParameters.BundleId;
        jsonObject["ApplicationName"] = nimbleLifeCycleParameters.AppName;
        jsonObject["ApplicationVersion"] = nimbleLifeCycleParameters.AppVersion;
        jsonObject["NimbleConfiguration"] = nimbleLifeCycleParameters.ServerEnvironment;
        if (!string.IsNullOrEmpty(nimbleLifeCycleParameters.CompanyName))
        {
            jsonObject["CompanyName"] = nimbleLifeCycleParameters.CompanyName;
        }

        // Wrapped in JSONData so the value is stored as a boolean, not a string.
        jsonObject["DefaultTrackingEnableFlag"] = new JSONData(nimbleLifeCycleParameters.DefaultTrackingFlag);
        if (!string.IsNullOrEmpty(nimbleLifeCycleParameters.StoragePath))
        {
            jsonObject["StoragePath"] = nimbleLifeCycleParameters.StoragePath;
        }

        if (!string.IsNullOrEmpty(nimbleLifeCycleParameters.LogLevel))
        {
            jsonObject["LogLevel"] = nimbleLifeCycleParameters.LogLevel;
        }

        if (!string.IsNullOrEmpty(nimbleLifeCycleParameters.LogFile))
        {
            jsonObject["LogFile"] = nimbleLifeCycleParameters.LogFile;
        }

        // Compared with the -1 sentinel rather than 0, so a size of 0 would still be written.
        if (nimbleLifeCycleParameters.LogMaxFileSize != -1)
        {
            // JSONData keeps the value numeric in the output.
            jsonObject["LogMaxFileSize"] = new JSONData(nimbleLifeCycleParameters.LogMaxFileSize);
        }
        
        // Loaded before the modules and the launch notice, so they start with this configuration.
        NimbleBridge_ApplicationConfiguration.LoadConfig(jsonObject.ToString());
        
        NimbleBridge_ModuleLoader.LoadTracking2();
        NimbleBridge_ModuleLoader.LoadNexus2();
        NimbleBridge_ModuleLoader.LoadMessaging();
        NimbleBridge_ModuleLoader.LoadFriends2();

        // We got to notify the nimble exists when the application starts.
        NimbleBridge_ApplicationLifeCycle.GetComponent().NotifyApplicationLaunch(null);
    }

    NimbleLifeCycleParameters CreateLifeCycleParameters()
    {
        var env = BuildInfoProvider.GetBuildEnvironment();
        var logFileName = GetNimbleLogFileName();

        return new NimbleLifeCycleParameters
        {
            BundleId = "com.example.pc.pvzheroes",
            AppName = "Plants vs. Zombies Heroes",
            AppVersion = BuildInfoProvider.GetBuildVersion(),
            ServerEnvironment = env == BuildEnvironment.Live ? "live" : "stage",
            CompanyName = "LanroNix Games",
            DefaultTrackingFlag = true,
            StoragePath = null,
            LogLevel = null,
            LogFile = logFileName,
            LogMaxFileSize = -1
        };
    }

    string GetNimbleLogFileName()
    {
        var env = BuildInfoProvider.GetBuildEnvironment();
        // Debug and Beta builds log to "Nimble.log"; other builds return null, which drops the
        // LogFile key.
        if (env == BuildEnvironment.Debug || env == BuildEnvironment.Beta)
        {
            return "Nimble.log";
        }
        else
        {
            return null;
        }
    }
}
