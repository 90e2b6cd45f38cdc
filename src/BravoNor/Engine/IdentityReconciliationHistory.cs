/*
 * Holds a list of selection records; the list is null until it is assigned.
 */
using System.Collections.Generic;

namespace BravoNor.Engine {
    public class IdentityReconciliationHistory {
        public List<IdentityReconciliationSelections> Selections;
    }
}
