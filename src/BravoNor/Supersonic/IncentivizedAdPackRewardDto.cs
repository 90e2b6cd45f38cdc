/*
 * Describes one pack in an ad reward: its Id and hero flag.
 */
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Supersonic
{
    [ExcludeFromCodeCoverage]
    public class IncentivizedAdPackRewardDto
    {
        public bool IsHero;
        public string Id;
    }
}
