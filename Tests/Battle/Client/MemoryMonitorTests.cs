using BravoNor.Application;
using BravoNor.Cheats;
using BravoNor.Engine;
using BravoNor.Utilities;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Battle.Client
{
    // The memory cheat samples the resident memory every few seconds of game time and raises the
    // over-the-limit signal on each sample above the threshold, until it is stopped.
    [Collection("EngineLoop")]
    public class MemoryMonitorTests : System.IDisposable
    {
        // The device's memory reader; the host has none.
        private class FixedMemory : CheatPerformanceMemory
        {
            public long Bytes;
            public long GetResidentMemoryUsage() { return Bytes; }
        }

        private class FixedMemoryFactory : CheatPerformanceMemeoryFactory
        {
            public readonly FixedMemory Memory = new FixedMemory();
            public override CheatPerformanceMemory GetCheatPerformanceMemory() { return Memory; }
        }

        private readonly FixedMemoryFactory Factory = new FixedMemoryFactory();
        private readonly TheMemoryIsTooDamnHighSignal OverLimit = new TheMemoryIsTooDamnHighSignal();
        private readonly MemoryMonitor Monitor;
        private int OverLimitCount;

        public MemoryMonitorTests()
        {
            EngineLoop.Reset();
            var runner = new RoutineRunner { ContextView = new GameObject("context") };
            runner.PostConstruct();
            var threshold = new MaxMemoryThresholdModel { ThresholdInMegabytes = 100 };
            OverLimit.AddListener(() => OverLimitCount++);
            Monitor = new MemoryMonitor(runner, Factory, threshold, OverLimit, new WaitForSecondsFactory(), new NullLogger());
            Monitor.SamplingRateInSeconds = 1f;
        }

        public void Dispose()
        {
            EngineLoop.Reset();
        }

        private void RunSeconds(float seconds)
        {
            int frames = Mathf.CeilToInt(seconds / EngineLoop.FrameTime);
            for (int i = 0; i < frames; i++)
            {
                EngineLoop.Step();
            }
        }

        [Fact]
        public void EachSampleAboveTheThresholdRaisesTheSignalUntilStopped()
        {
            Factory.Memory.Bytes = 100L * 1024 * 1024;
            Monitor.Start();
            RunSeconds(2.5f);
            Assert.Equal(0, OverLimitCount);

            Factory.Memory.Bytes += 1;
            RunSeconds(2f);
            Assert.Equal(2, OverLimitCount);

            // Starting again replaces the sampling loop rather than adding a second one.
            Monitor.Start();
            RunSeconds(2.5f);
            Assert.Equal(4, OverLimitCount);

            Monitor.Stop();
            RunSeconds(3f);
            Assert.Equal(4, OverLimitCount);
        }

        // The device's own reader (the Java plugin, answered with this process's resident memory)
        // against a limit this process is over.
        [Fact]
        public void TheDevicesReadingOfThisProcessIsOverASmallLimit()
        {
            var runner = new RoutineRunner { ContextView = new GameObject("device") };
            runner.PostConstruct();
            var monitor = new MemoryMonitor(runner, new CheatPerformanceMemeoryFactory(), new MaxMemoryThresholdModel { ThresholdInMegabytes = 1 },
                OverLimit, new WaitForSecondsFactory(), new NullLogger()) { SamplingRateInSeconds = 1f };
            monitor.Start();
            RunSeconds(1.5f);
            monitor.Stop();

            Assert.Equal(1, OverLimitCount);
        }
    }
}
