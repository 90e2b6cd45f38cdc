/*
 * Wraps a GATSClient that serves remote settings for the current build environment. Initialize
 * derives a local cache file name and a settings URL from the build environment, creates the
 * client and forwards its refresh event to RefreshSignal. The typed getters first try an
 * A/B-tested replacement key from the GatsKeyProvider and fall back to the plain key. The
 * environment getters instead append the build environment name to the key. Apart from Update,
 * each method that reads Gats dereferences it, so Initialize must run first.
 */
using System;

using UnityEngine;

using LanroNix.Utilities;
using BravoNor.Multiplayer.Config;
using BravoNor.Game;
using BravoNor.NetworkRequest;
using BravoNor.Multiplayer.Networking;
using BravoNor.Engine;
using BravoNor.Application;

namespace BravoNor.Common
{
  public class HeroesGatsClient : GatsClientInterface
  {
    [Inject] public GatsFactory GatsFactory {private get; set;}
    [Inject] public BuildInfoProvider BuildInfoProvider {private get; set;}
    [Inject] public GatsConfig GatsConfig {private get; set;}
    [Inject] public HeroesNetworkLog HeroesNetworkLog {private get; set;}
    [Inject] public HttpFactory HttpFactory {private get; set;}
    [Inject] public ChannelLogger ChannelLogger {private get; set;}
    [Inject] public FilePaths FilePaths {private get; set;}

    private GATSClient Gats;
    private GatsKeyProvider GatsKeyProvider;
    /// <summary>
    /// Created with the instance, so listeners added before Initialize still receive refreshes.
    /// </summary>
    private readonly strange.extensions.signal.impl.Signal RefreshSignalInternal = new strange.extensions.signal.impl.Signal();

    public HeroesGatsClient()
    {
    }

    public strange.extensions.signal.impl.Signal RefreshSignal
    {
      get { return this.RefreshSignalInternal; }
    }

    public void Initialize(GatsKeyProvider keyProvider)
    {
      string gatsLocalFileName = this.GetLocalFileName();
      string gatsUrl = this.GetEnvironmentGatsUrl();

      ChannelLogger.LogDebug("NET", string.Format("Initializing GATS with localFileName:'{0}' baseUrl: '{1}'", gatsLocalFileName, gatsUrl));
      // The key provider is stored here; GetAbTestedKey only consults it when it is not null.
      GatsKeyProvider = keyProvider;
      Gats = this.GatsFactory.CreateGats(gatsLocalFileName, HttpFactory.Create(), HeroesNetworkLog, gatsUrl);

      // RefreshListener relays the client's event as a parameterless signal dispatch.
      Gats.RefreshEvent += new EventHandler(this.RefreshListener);
    }

    public bool IsInitialized()
    {
      return Gats != null && Gats.IsInitialized();
    }

    public void Update()
    {
      if(Gats == null)
      {
        return;
      }

      Gats.Update();
    }

    public GATSClient GetGats()
    {
      return Gats;
    }

    public double GetSamplingValueFor(string key)
    {
      return Gats.GetSamplingValueFor(this.GetAbTestedKey(key));
    }

    public float GetFloatProperty(string key, float defaultValue)
    {
      string abTestedKey = this.GetAbTestedKey(key);
      return Gats.GetFloatProperty(abTestedKey, defaultValue);
    }

    public int GetIntegerProperty(string key, int defaultValue)
    {
      return Gats.GetIntegerProperty(this.GetAbTestedKey(key), defaultValue);
    }

    public bool GetBooleanProperty(string key, bool defaultValue)
    {
      return Gats.GetBooleanProperty(this.GetAbTestedKey(key), defaultValue);
    }

    public string GetStringProperty(string key, string defaultValue)
    {
      return Gats.GetStringProperty(this.GetAbTestedKey(key), defaultValue);
    }

    public string GetEnvironmentStringProperty(string key, string defautValue)
    {
      // For example, key "CopernicusUrl" in a Live build looks up "CopernicusUrlLive"; no A/B
      // substitution applies here.
      return Gats.GetStringProperty(key + this.GetEnvironmentSuffix(), defautValue);
    }

    public int GetEnvironmentIntegerProperty(string key, int defautValue)
    {
      return Gats.GetIntegerProperty(key + this.GetEnvironmentSuffix(), defautValue);
    }

    public bool GetEnvironmentBooleanProperty(string key, bool defautValue)
    {
      return Gats.GetBooleanProperty(key + this.GetEnvironmentSuffix(), defautValue);
    }

    private string GetEnvironmentSuffix()
    {
      // The enum member's name, such as Live or Development, becomes the key suffix.
      return this.BuildInfoProvider.GetBuildEnvironment().ToString();
    }

    private void RefreshListener(System.Object unused, EventArgs args)
    {
      this.RefreshSignalInternal.Dispatch();
    }

    private string GetAbTestedKey(string key)
    {
      if(GatsKeyProvider != null)
      {
        // For example, if the provider maps "X" to "X_b" and GATS holds "X_b", that key is read.
        // If GATS lacks it, an error is logged and "X" is read instead.
        string abTestedKey = GatsKeyProvider.GetAbTestedGatsKey(key);

        if(Gats.ContainsProperty(abTestedKey))
        {
          return abTestedKey;
        }

        // An unchanged key is returned without logging, whether or not GATS holds it.
        if(abTestedKey != key)
        {
          ChannelLogger.LogError("GAME", "SWRVE attempted to replace key " + key + " with " + abTestedKey + ", but GATS does not contain a record for " + abTestedKey + ".");
        }
      }

      return key;
    }

    private string GetLocalFileName()
    {
      string environmentSegment = string.Empty;

      // Prationalized, Local, Development and Editor share the dev file and Live gets the live
      // file; any other environment gets no segment.
      switch(BuildInfoProvider.GetBuildEnvironment())
      {
        case BuildEnvironment.Prationalized:
        case BuildEnvironment.Local:
        case BuildEnvironment.Development:
        case BuildEnvironment.Editor:
          environmentSegment = "-dev";
          break;
        case BuildEnvironment.Live:
          environmentSegment = "-live";
          break;
      }

      // The name is the lowercased app name, then the platform name from GatsConfig, then the
      // segment; platform ios in Live ends in -ios-live.json.
      return string.Format("{0}-{1}{2}.json", "PlantsVsZombiesHeroes".ToLower(), GatsConfig.GetPlatformName(), environmentSegment);
    }

    public string GetLocalFilePath()
    {
      // This is the same file name under the persistent data path, joined with a forward slash.
      return FilePaths.PersistentDataPath + "/" + this.GetLocalFileName();
    }

    private string GetEnvironmentGatsUrl()
    {
      string environmentSegment = "live";

      // Unlike the file name, Development maps to stage here, and every environment not listed,
      // Live included, uses live.
      switch(BuildInfoProvider.GetBuildEnvironment())
      {
        case BuildEnvironment.Prationalized:
        case BuildEnvironment.Local:
        case BuildEnvironment.Editor:
          environmentSegment = "dev";
          break;
        case BuildEnvironment.Development:
          environmentSegment = "stage";
          break;
      }

      return string.Format("https://settings-{0}.service.example/gats/", environmentSegment);
    }
  }
}
