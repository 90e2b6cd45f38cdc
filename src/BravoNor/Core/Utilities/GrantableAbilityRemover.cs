using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Takes an ability off an entity once no counter keeps it active, and records the removal.
    /// </summary>
    public class GrantableAbilityRemover
    {
        [Inject]
        public History History { private get; set; }

        public virtual bool TryRemoveAbility(Entity entity, GrantableAbility ability)
        {
            if (ability.IsActive())
            {
                return false;
            }
            var record = History.AddRecord<AbilityRemovedRecord>();
            record.SetValue(RecordKey.TargetId, entity.Id);
            entity.RemoveComponent(ability.GetType());
            return true;
        }
    }
}
