/*
 * Groups quest progression entries with a batch identifier, and defines transfer objects that
 * carry each quest's id and integer progress list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Data
{
    [ExcludeFromCodeCoverage]
    public class QuestProgress
    {
        /// <summary>
        /// Readonly, so the list can be filled but not replaced.
        /// </summary>
        public readonly List<QuestProgression> Progression = new List<QuestProgression>();
        public string BatchIdentifier;
    }

    [ExcludeFromCodeCoverage]
    public class IndividualQuestProgressDto
    {
        public string QuestId;
        public List<int> Progress = new List<int>();
    }

    [ExcludeFromCodeCoverage]
    public class QuestProgressDto
    {
        public List<IndividualQuestProgressDto> QuestProgress = new List<IndividualQuestProgressDto>();
    }
}
