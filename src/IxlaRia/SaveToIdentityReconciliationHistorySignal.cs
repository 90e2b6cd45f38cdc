/*
 * Same payload as the fetched-history signal; IxlaRiaClientDispatcher forwards it to the
 * interface.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class SaveToIdentityReconciliationHistorySignal : Signal<List<string>, string>
    {
   
    }
}
