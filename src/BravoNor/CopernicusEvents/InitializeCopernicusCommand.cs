/*
 * Initializes the Copernicus initializer only if it has not been initialized already, so running
 * the command again does nothing.
 */
using UnityEngine;

using BravoNor.Application;

namespace BravoNor.CopernicusEvents
{
  public class InitializeCopernicusCommand : TimedCommand
  {
    [Inject] public ICopernicusInitializer CopernicusInitializer {private get; set;}

    public InitializeCopernicusCommand()
    {
    }

    protected override void OnExecute()
    {
      if(!CopernicusInitializer.HasBeenInitialized)
      {
        CopernicusInitializer.Initialize();
      }
    }
  }
}
