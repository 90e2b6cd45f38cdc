/*
 * Matches int modifiers whose GroupId equals the one given at construction, using ordinal string
 * equality. A null group matches only modifiers with a null GroupId.
 */
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Utilities
{
    public class GroupedIntModifierMatcher : IntModifierMatcher
    {
        private readonly string GroupId;
        
        public GroupedIntModifierMatcher(string groupId)
        {
            GroupId = groupId;
        }
        
        public bool Matches(IntModifier modifier)
        {
            return GroupId == modifier.GroupId;
        }
    }
}
