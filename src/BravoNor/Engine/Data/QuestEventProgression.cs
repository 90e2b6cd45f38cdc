/*
 * Pairs an event name with an integer progress count for a quest.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Data
{
    [ExcludeFromCodeCoverage]
    public class QuestEventProgression
    {
        public String EventName;
        public int Progress;
    }
}
