/*
 * Starts the Supersonic client when the command runs, but only if the feature throttle reports it
 * enabled; otherwise the command does nothing.
 */
using UnityEngine;

using strange.extensions.command.api;

using BravoNor.Application;
using BravoNor.Supersonic;
using BravoNor.Engine;

namespace BravoNor.Common
{
  public class InitializeSupersonicCommand : TimedCommand
  {
    [Inject] public ISupersonicClient SupersonicClient { private get; set; }
    [Inject] public ChannelLogger ChannelLogger { private get; set; }
    [Inject] public ISupersonicFeatureThrottle SupersonicFeatureThrottle { private get; set; }

    public InitializeSupersonicCommand()
    {

    }

    protected override void OnExecute()
    {
      // The throttle is checked on each run, so a disabled feature neither logs nor starts the
      // client.
      if (this.SupersonicFeatureThrottle.IsSupersonicEnabled())
      {
        this.ChannelLogger.LogDebug("ADS", "Starting Supersonic Client");

        this.SupersonicClient.Start();
      }
    }
  }
}
