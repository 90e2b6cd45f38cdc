/*
 * Holds the command until GatsInitializer reports completion. If it has already completed, the
 * command finishes without waiting.
 */
using UnityEngine;

using BravoNor.Application;

namespace BravoNor.Common
{
  public class WaitForGatsCommand : TimedCommand
  {
    [Inject] public GatsInitializer GatsInitializer {private get; set;}

    public WaitForGatsCommand()
    {
    }

    protected override void OnExecute()
    {
      if(!this.GatsInitializer.IsComplete())
      {
        // Retain keeps the command from finishing until Release. The handler calls Release only
        // after removing its listener, so it fires once.
        Retain();
        this.GatsInitializer.CompleteSignal.AddListener(this.HandleGatsInitialized);
      }
    }

    private void HandleGatsInitialized()
    {
      this.GatsInitializer.CompleteSignal.RemoveListener(this.HandleGatsInitialized);
      Release();
    }
  }
}
