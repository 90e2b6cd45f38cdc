/*
 * Starts GATS initialization and returns at once; waiting for it to finish is left to
 * WaitForGatsCommand.
 */
using UnityEngine;

using BravoNor.Application;

namespace BravoNor.Common
{
  public class InitializeGatsCommand : TimedCommand
  {
    [Inject] public GatsInitializer GatsInitializer {private get; set;}

    public InitializeGatsCommand()
    {
    }

    protected override void OnExecute()
    {
      this.GatsInitializer.InitializeGats();
    }
  }
}
