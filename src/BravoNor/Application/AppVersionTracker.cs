/*
 * Stores the current build version under a fixed PlayerPrefs key and reads it back, returning
 * "NotYetTracked" when nothing has been stored. Both collaborators arrive through the constructor
 * marked for injection.
 */
using BravoNor.Game;
using BravoNor.Multiplayer.Config;
using strange.extensions.injector.api;

namespace BravoNor.Application
{
  public class AppVersionTracker
  {
    public const string APP_VERSION_KEY = "AppVersionTracker.LastUsedAppVersion";

    private readonly PlayerPrefsInterface PlayerPrefs;
    private readonly BuildInfoProvider BuildInfo;

    [Construct]
    public AppVersionTracker(PlayerPrefsInterface playerPrefs, BuildInfoProvider buildInfo)
    {
      PlayerPrefs = playerPrefs;
      BuildInfo = buildInfo;
    }

    public void UpdateLastUsedAppVersion()
    {
      string appVersion = BuildInfo.GetBuildVersion();
      PlayerPrefs.SetString(APP_VERSION_KEY, appVersion);
      // Save is called right after SetString, so each update is persisted within the same call.
      PlayerPrefs.Save();
    }

    public string GetLastUsedAppVersion() =>
      PlayerPrefs.GetString(APP_VERSION_KEY, "NotYetTracked");
  }
}
