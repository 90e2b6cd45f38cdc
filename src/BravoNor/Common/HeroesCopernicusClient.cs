/*
 * Adapts a metrics client to the CopernicusClient interface. Initialize builds the underlying
 * ICopernicus from injected providers, including a metrics URL read from GATS, so GATS must
 * already be initialized. Update, SaveQueue and SendMetric then forward to that client. The
 * ICopernicus lives in a static field, so every instance shares it and the last Initialize call
 * replaces it, while the initialized flag is kept per instance.
 */
using System.Collections;

using UnityEngine;

using BravoNor.Multiplayer.Config;

using LanroNix.Utilities;

using LanroNix.Copernicus;

namespace BravoNor.Common
{
  public class HeroesCopernicusClient : CopernicusClient
  {
    [Inject] public ILog HeroesCopernicusLog {private get; set;}
    [Inject] public CopernicusFactory CopernicusFactory {private get; set;}
    [Inject] public BuildInfoProvider BuildInfoProvider {private get; set;}
    [Inject] public IThrottleProvider ThrottleProvider {private get; set;}
    [Inject] public GatsClientInterface GatsClientInterface {private get; set;}
    [Inject] public TrackingConstants Constants {private get; set;}
    [Inject] public LocalDataStore.LocalDataProvider LocalDataProvider {private get; set;}
    [Inject] public UniqueDeviceIdentifierProvider UniqueDeviceIdentifierProvider {private get; set;}
    [Inject] public IPersistor Persistor {private get; set;}
    [Inject] public SamplingKeyProvider SamplingKeyProvider {private get; set;}

    private const string COPERNICUS_URL_GATS_PROPERTY_NAME = "CopernicusUrl";
    /// <summary>
    /// Because the field is static, it stays null until some instance calls Initialize, and the
    /// forwarding methods below rely on that order.
    /// </summary>
    private static ICopernicus Copernicus;

    private bool IsInitializedField;

    public HeroesCopernicusClient()
    {
    }

    public void Initialize(MonoBehaviour owningBehavior)
    {
      // The usage-sharing flag is read from local data once, here, and passed in as a value.
      Copernicus = this.CopernicusFactory.CreateCopernicus(
        owningBehavior,
        ThrottleProvider,
        GetMetricsUrl(),
        "PlantsVsZombiesHeroes",
        this.Constants.GetPlatformString(),
        BuildInfoProvider.GetBuildVersion(),
        GetMetricsVersion(),
        this.UniqueDeviceIdentifierProvider.GetUniqueDeviceId(),
        this.HeroesCopernicusLog,
        LocalDataProvider.GetLocalData().EnableUsageSharing,
        Persistor,
        SamplingKeyProvider);
      IsInitializedField = true;
    }

    public bool IsInitialized()
    {
      return IsInitializedField;
    }

    public void Update()
    {
      Copernicus.Update();
    }

    public void SaveQueue()
    {
      // The queue is saved by closing the underlying client.
      Copernicus.Close();
    }

    public void SendMetric(CopernicusTables table, Hashtable inPayload)
    {
      // The member name of the table enum is used as the table name.
      Copernicus.SendMetric(table.ToString(), inPayload);
    }

    public void SendMetric(CopernicusTables table, Hashtable inPayload, SamplingKeyProvider samplingKeyProvider)
    {
      Copernicus.SendMetric(table.ToString(), inPayload, samplingKeyProvider);
    }

    private string GetMetricsUrl()
    {
      // Reads the CopernicusUrl property with the environment suffix, passing null as the default.
      return this.GatsClientInterface.GetEnvironmentStringProperty(COPERNICUS_URL_GATS_PROPERTY_NAME, null);
    }

    private string GetMetricsVersion()
    {
      return "1.0";
    }
  }
}
