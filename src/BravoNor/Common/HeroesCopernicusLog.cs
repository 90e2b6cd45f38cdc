/*
 * Routes the metrics library's log calls to the channel logger, tagging each message with the
 * METRICS channel at the matching severity.
 */
using UnityEngine;
using LanroNix.Copernicus;

using LanroNix.Utilities;

namespace BravoNor.Common
{
  public class HeroesCopernicusLog : ILog
  {
    /// <summary>
    /// Must be injected before any log call.
    /// </summary>
    [Inject] public Engine.ChannelLogger ChannelLogger {private get; set;}

    public HeroesCopernicusLog()
    {
    }

    public void Debug(string message)
    {
      this.ChannelLogger.LogDebug("METRICS", message);
    }

    public void Warning(string message)
    {
      this.ChannelLogger.LogWarning("METRICS", message);
    }

    public void Error(string message)
    {
      this.ChannelLogger.LogError("METRICS", message);
    }
  }
}
