/*
 * Records a set of candidate identity strings and the one that was picked from them.
 */
using System.Collections.Generic;

namespace BravoNor.Engine {
    public class IdentityReconciliationSelections {
        public List<string> IdentitiesToPickFrom;
        public string IdentityPicked;
    }
}
