/*
 * Parameterless signal that GatsInitializer dispatches once GATS has refreshed or timed out.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
  public class GatsAvailableSignal : Signal
  {
    public GatsAvailableSignal()
    {
    }
  }
}
