/*
 * Keeps the list of entities and the counter that hands out their ids, drawing entities from an
 * InstanceManager pool. CreateEntity acquires and registers an entity, and Reset returns every
 * entity to the pool. DeepCopyFrom rebuilds this model from another one: it resets, creates one
 * entity per source entity, then takes over the source's id counter. Lookups scan the list in
 * order.
 */
using System.Collections.Generic;
using BravoNor.Engine.Performance;
using strange.extensions.injector.impl;

namespace BravoNor.Engine
{
	public class EntityModel : DeepCopyable
	{
		private InstanceManager InstanceManager;

		/// <summary>
		/// Builds its own InstanceManager with a bare Injector, so the model works without being
		/// built by the injector.
		/// </summary>
		public EntityModel()
		{
			InstanceManager = new InstanceManager{ Injector = new Injector() };
		}

		/// <summary>
		/// Marks this constructor for the injector, which supplies the InstanceManager.
		/// </summary>
		[Construct]
		public EntityModel(InstanceManager instanceManager)
		{
			InstanceManager = instanceManager;
		}

		public void SetInstanceManager(InstanceManager im)
		{
			InstanceManager = im;
		}

		public int GetNextEntityId()
		{
			return NextEntityId;
		}

		public void SetNextEntityId(int nextEntityId)
		{
			NextEntityId = nextEntityId;
		}
		
		public void SetEntityList(List<Entity> entities)
		{
			Entities = entities;
		}

		public Entity CreateEntity()
		{
			// Acquired without injection; the model sets the manager and id itself.
			// Post-increment: with NextEntityId 5 the entity gets id 5 and the counter becomes 6.
			var entity = (Entity) InstanceManager.Acquire(typeof(Entity), false);
			entity.InstanceManager = InstanceManager;
			entity.Id = NextEntityId++;
			Entities.Add(entity);

			return entity;
		}

		/// <summary>
		/// Only unlinks the entity from the list; the entity is not returned to the pool.
		/// </summary>
		public void RemoveEntity(Entity entity)
		{
			Entities.Remove(entity);
		}

		/// <summary>
		/// Declared after the methods but initialised at construction like any field.
		/// </summary>
		public List<Entity> Entities = new List<Entity>();
		public int NextEntityId = 0;

		public virtual IList<Entity> GetAllEntities()
		{
			return Entities;
		}
		
		/// <summary>
		/// Linear scan that returns the first entity with that id, or null when none matches.
		/// </summary>
		public virtual Entity GetEntityById(int entityId)
		{
			for (var i = 0; i < Entities.Count; i++)
			{
				var entity = Entities[i];
				if (entity.Id == entityId) return entity;
			}

			return null;
		}
		
		public virtual bool EntityExists(int entityId)
		{
			return GetEntityById(entityId) != null;
		}


		public T GetComponentByEntityId<T>(int entityId) where T : class, Component
		{
			var entity = GetEntityById(entityId);
			if (entity != null)
			{
				return entity.GetComponent<T>();
			}
		
			return null;
		}

		/// <summary>
		/// Reset runs first, so this model's own entities go back to the pool and the counter
		/// restarts at 0. CreateEntity then gives the copies ids 0..n-1 and leaves the counter at
		/// n, which is why the counter is finally set from the source. Example: a source with ids 0
		/// and 2 and a counter of 3 leaves the counter at 2 after the loop, and it is then set to
		/// 3.
		/// </summary>
		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			Reset();
			EntityModel sourceEntityModel = (EntityModel) source;
			// Entities
			for (int i = 0; i < sourceEntityModel.Entities.Count; i++)
			{
				Entity sourceEntity = sourceEntityModel.Entities[i];
				Entity entity = CreateEntity();
				entity.DeepCopyFrom(sourceEntity, instanceManager);
			}
			// State
			NextEntityId = sourceEntityModel.NextEntityId;
		}

		/// <summary>
		/// Returns each entity through this model's InstanceManager, then empties the list and
		/// restarts ids at 0.
		/// </summary>
		public void Reset()
		{
			for (int i = 0; i < Entities.Count; i++)
			{
				Entity entity = Entities[i];
				InstanceManager.Return(entity);
			}
			Entities.Clear();
			NextEntityId = 0;
		}
	}
}
