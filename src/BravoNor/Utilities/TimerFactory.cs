/*
 * Supplies ITimer instances; GetTimer is marked as never returning null.
 */
using JetBrains.Annotations;
using UnityEngine;
using LanroNix.Utilities;

namespace BravoNor.Utilities
{
    public interface TimerFactory
    {
        [NotNull]
        ITimer GetTimer();
    }
}
