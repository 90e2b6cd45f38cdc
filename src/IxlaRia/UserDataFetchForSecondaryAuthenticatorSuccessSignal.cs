/*
 * Parameterless signal, bound as a singleton in SecondaryAuthenticatorBinder.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class UserDataFetchForSecondaryAuthenticatorSuccessSignal : Signal
    {
    }
}
