/*
 * Declares performance run types and a contract that splits refreshing data from refreshing its
 * view.
 */
using System;

namespace BravoNor.Cheats
{
    public enum PerformanceRunType
    {
        None,
        All,
        Fps,
        Memory
    }
    public interface PerformanceUpdater
    {
        void UpdateData();
        void UpdateView();
    }
}
