/*
 * Parameterless signal that carries no data to its listeners.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
  public class InitializeCopernicusSignal : Signal
  {
    public InitializeCopernicusSignal()
    {
    }
  }
}
