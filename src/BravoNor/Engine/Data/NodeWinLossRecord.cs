/*
 * Win and loss counts for one progression node, both starting at zero.
 */
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Data
{
    [ExcludeFromCodeCoverage]

    public class NodeWinLossRecord
    {
        public int Wins;
        public int Losses;
    }
}
