using BravoNor.Core.Utilities;
using Xunit;

namespace BravoNor.Tests.Core
{
    // Both players of a match replay the same rolls from the seed and the count of calls made.
    public class RandomTests
    {
        [Fact]
        public void RestoringSeedAndCallCountResumesTheSameSequence()
        {
            var first = new MtRandom(42);
            for (int i = 0; i < 5; i++) first.Next(100);
            var resumed = new MtRandom();
            resumed.SetFromSeedAndCallCount(first.GetSeed(), first.GetCallCount());
            for (int i = 0; i < 10; i++) Assert.Equal(first.Next(1, 1000), resumed.Next(1, 1000));
        }
    }
}
