/*
 * Base of all pooled effects. It carries the ids of the player, source, target and related
 * entities, an EffectData value map, an EffectContext and a cancel flag, and subclasses define how
 * the effect resolves. Returning to the pool resets the fields to INVALID_ID or their defaults,
 * and DeepCopyFrom copies them so a pooled copy matches its source.
 */
namespace BravoNor.Engine {
    public abstract class Effect : Resolvable, Poolable, DeepCopyable {

        public readonly EffectData Data = new EffectData();
        public readonly EffectContext Context = new EffectContext();

        public int PlayerId = Entity.INVALID_ID;
        public int SourceId = Entity.INVALID_ID;
        public int TargetId = Entity.INVALID_ID;
        public int EffectEntityId = Entity.INVALID_ID;
        public int SecondaryTargetId = Entity.INVALID_ID;
        public int AdditionalTargetSourceId = Entity.INVALID_ID;
        public int EffectGroupId = Entity.INVALID_ID;
        /// <summary>
        /// TriggeredEffectCollection.Add sets this to the effect's position in its trigger's list,
        /// starting at 0.
        /// </summary>
        public int SortingIndex;
        public bool RequiresTargetValidation = true;

        bool Cancelled;

        public abstract void Resolve();
        public abstract bool IsResolved();

        public void Cancel() {
            Cancelled = true;
        }

        public bool IsCancelled() {
            return Cancelled;
        }

        // Data representation
        public virtual EntityQueryContext ToEntityQueryContext(InstanceManager instances) {
            // The context comes from the pool, so the caller owns it and must return it. Only the
            // source, target and effect-entity ids plus Data are written into it.
            EntityQueryContext context = instances.Acquire<EntityQueryContext>();

            context.SourceId = SourceId;
            context.TargetId = TargetId;
            context.EffectEntityId = EffectEntityId;

            context.EffectData.CopyFrom(Data);

            return context;
        }

        // Instance Management / Deep Copies
        public virtual void HandleReturnToPool(InstanceManager instanceManager) {
            // The chained assignment gives all four ids INVALID_ID in one statement.
            PlayerId = SourceId = TargetId = EffectEntityId = Entity.INVALID_ID;
            SecondaryTargetId = AdditionalTargetSourceId = Entity.INVALID_ID;
            EffectGroupId = Entity.INVALID_ID;
            Cancelled = false;
            RequiresTargetValidation = true;

            Data.Clear();
            Context.Reset();
        }

        public virtual void DeepCopyFrom(object source, InstanceManager instanceManager) {
            Effect sourceEffect = (Effect) source;

            PlayerId = sourceEffect.PlayerId;
            SourceId = sourceEffect.SourceId;
            TargetId = sourceEffect.TargetId;
            EffectEntityId = sourceEffect.EffectEntityId;
            EffectGroupId = sourceEffect.EffectGroupId;
            SecondaryTargetId = sourceEffect.SecondaryTargetId;
            AdditionalTargetSourceId = sourceEffect.AdditionalTargetSourceId;
            Cancelled = sourceEffect.Cancelled;
            Data.CopyFrom(sourceEffect.Data);
            Context.CopyFrom(sourceEffect.Context);
            RequiresTargetValidation = sourceEffect.RequiresTargetValidation;
        }

        /// <summary>
        /// Acquires an instance of the runtime subtype, so copying a BlockingEffect yields a
        /// BlockingEffect. Any subclass state handled by DeepCopyFrom overrides is copied as well.
        /// </summary>
        public Effect Copy(InstanceManager instances) {
            Effect copy = (Effect) instances.Acquire(GetType());
            copy.DeepCopyFrom(this, instances);
            return copy;
        }
    }
}
