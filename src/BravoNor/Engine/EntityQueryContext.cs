/*
 * Holds the ids involved in evaluating an entity query (self, target, source and effect entity)
 * and turns them into entities through the injected EntityModel. Target, source and effect ids are
 * stored in the embedded EffectContext, so setting them here changes that context too. Only SelfId
 * lives on this object. The context is pooled and cleared on return.
 */
using BravoNor.Engine.Components;
using strange.extensions.injector.api;

namespace BravoNor.Engine
{
	public class EntityQueryContext : Poolable
	{
		[Inject]
		public EntityModel Model { get; set; }

		public readonly EffectContext EffectContext = new EffectContext();

		public int SelfId = -1;
		public int TargetId { get { return EffectContext.TargetId; } set { EffectContext.TargetId = value; } }
		public int SourceId { get { return EffectContext.SourceId; } set { EffectContext.SourceId = value; } }
		public int EffectEntityId { get { return EffectContext.EffectEntityId; } set { EffectContext.EffectEntityId = value; } }
		public EffectData EffectData { get { return EffectContext.EffectData; } }


		/// <summary>
		/// Sets SelfId back to -1 and clears the EffectContext through its Reset, so a reused
		/// context starts empty.
		/// </summary>
		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			SelfId = -1;
			EffectContext.Reset();
		}
		
		public Entity GetSelfEntity()
		{
			return GetEntity(SelfId);
		}

		public Entity GetTargetEntity()
		{
			return GetEntity(TargetId);
		}

		public Entity GetSourceEntity()
		{
			return GetEntity(SourceId);
		}

		public Entity GetEffectEntity()
		{
			return GetEntity(EffectEntityId);
		}

		/// <summary>
		/// Returns null when the model has no entity with that id.
		/// </summary>
		public Entity GetEntity(int entityId)
		{
			return Model.GetEntityById(entityId);
		}


		/// <summary>
		/// Self becomes the entity that the effect's EffectEntity component names as its source.
		/// </summary>
		public void SetSelfIdFromEffectEntity(Entity effectEntity)
		{
			SelfId = effectEntity.GetComponent<BravoNor.Engine.Components.EffectEntity>().SourceId;
		}
	}
}
