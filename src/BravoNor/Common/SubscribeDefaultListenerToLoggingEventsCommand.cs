/*
 * When executed, this command adds the injected Unity channel logger as a listener on the channel
 * logger server.
 */
using BravoNor.Application;

namespace BravoNor.Common
{
  public class SubscribeDefaultListenerToLoggingEventsCommand : HeroesCommand
  {
    [Inject]
    public ChannelLoggerServer LoggerServer { private get; set; }

    [Inject]
    public UnityChannelLogger UnityLogger { private get; set; }

    public override void Execute()
    {
      this.LoggerServer.AddListener(this.UnityLogger);
    }
  }
}
