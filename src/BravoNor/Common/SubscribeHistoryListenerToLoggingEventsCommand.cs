/*
 * When executed, this command adds the history logger as a listener on the logger server, but only
 * under the conditions checked below.
 */
using BravoNor.Application;

namespace BravoNor.Common
{
  public class SubscribeHistoryListenerToLoggingEventsCommand : HeroesCommand
  {
    [Inject]
    public ChannelLoggerServer LoggerServer { private get; set; }

    [Inject]
    public ChannelLoggerHistory HistoryLogger { private get; set; }

    [Inject]
    public DefineReader Defines { private get; set; }

    public override void Execute()
    {
      if (this.ShouldSubscribe())
      {
        this.LoggerServer.AddListener(this.HistoryLogger);
      }
    }

    private bool ShouldSubscribe()
    {
      // Both conditions must hold, so a debug build with profiling on stays unsubscribed.
      return this.Defines.IsDebug() && !this.Defines.IsProfiling();
    }
  }
}
