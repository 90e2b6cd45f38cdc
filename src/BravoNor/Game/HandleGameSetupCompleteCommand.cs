/*
 * A timed command whose only work, when it runs, is to dispatch GameSetupCompleteSignal.
 */
using BravoNor.Application;

namespace BravoNor.Game {
  public class HandleGameSetupCompleteCommand : TimedCommand {

    [Inject]
    public GameSetupCompleteSignal SetupCompleteSignal { private get; set; }

    protected override void OnExecute() {
      SetupCompleteSignal.Dispatch();
    }
  }
}
