/*
 * Holds the win and loss record of each node in one progression; the map is readonly and created
 * with the object, so it can be filled but not replaced.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Data
{
    [ExcludeFromCodeCoverage]
    public class ProgressionNodeRecord
    {
        // Node Id -> Node Record
        public readonly Dictionary<int, NodeWinLossRecord> NodeRecords = new Dictionary<int, NodeWinLossRecord>();
    }
}
