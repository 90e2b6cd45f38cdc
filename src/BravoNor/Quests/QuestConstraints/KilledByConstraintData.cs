/*
 * Quest constraint whose child constraints are merged into one query by
 * CreateQueryFromChildConstraints. That query is then nested as the Query of a new KilledByQuery
 * on every ToEntityQuery call.
 */
using System;
using BravoNor.Engine;
using BravoNor.Engine.Queries;
using BravoNor.Quests;

namespace BravoNor.Quests.QuestConstraints
{

    [Serializable]
    public class KilledByConstraintData : QueryContainerConstraintData, EntityQueryConstraintData
    {
        public string GetName()
        {
            return "Killed By";
        }

        public EntityQuery ToEntityQuery()
        {
            var childQuery = CreateQueryFromChildConstraints();
            return new KilledByQuery
            {
                Query = childQuery,
            };
        }
    }
}
