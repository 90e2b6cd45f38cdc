/*
 * Carries two unsigned 64-bit values, Seed and Calls, as settable properties.
 */
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Dtos
{
    [ExcludeFromCodeCoverage]
    public class RngSeedData
    {
        public ulong Seed { get; set; }
        public ulong Calls { get; set; }
    }
}
