/*
 * Signal carrying GenericErrorMessageBoxParameters as its only payload.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
  public class HideGenericErrorMessageSignal : Signal<GenericErrorMessageBoxParameters>
  {
    public HideGenericErrorMessageSignal()
    {
    }
  }
}
