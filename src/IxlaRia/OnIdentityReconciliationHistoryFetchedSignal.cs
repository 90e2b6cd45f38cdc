/*
 * Signal carrying a List<string> and a string, bound as a singleton.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class OnIdentityReconciliationHistoryFetchedSignal : Signal<List<string>, string> {}

}
