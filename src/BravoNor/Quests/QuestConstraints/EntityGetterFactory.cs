/*
 * Maps a quest constraint type to the provider that picks which entity in context a constraint is
 * checked against. The Source, Target and EffectEntitySource types each get a new provider on
 * every call.
 */
using BravoNor.Core.Systems.Utilities;

namespace BravoNor.Quests.QuestConstraints
{
    public class EntityGetterFactory
    {
        private static readonly ContextEntityProvider NullProvider = new NullContextEntityProvider();

       public ContextEntityProvider GetProvider(QuestConstraintType constraintType)
        {
            switch (constraintType)
            {
                case QuestConstraintType.Source:
                    {
                        return new SourceEntityProvider();
                    }
                case QuestConstraintType.Target:
                    {
                        return new TargetEntityProvider();
                    }
                case QuestConstraintType.EffectEntitySource:
                    {
                        return new EffectEntitySourceProvider();
                    }
                // Any other constraint type falls back to one shared null provider, created once
                // and used by all factory instances.
                default:
                    {
                        return NullProvider;
                    }
            }
        }
    }
}
