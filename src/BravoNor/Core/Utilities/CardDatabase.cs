/*
 * Holds card templates as entities in a private entity model and stamps copies of them into other
 * models. MapCardData turns a serialized dictionary into a new template entity and returns its id.
 * CreateEntity and PopulateEntity later use that id to copy the template, including its effect
 * entities, through CardCopier. Queries run against the template model only.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using BravoNor.Core.Application;
using BravoNor.Core.Serialization;
using BravoNor.Engine;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;

namespace BravoNor.Core.Utilities
{
    public class CardDatabase
    {
        private readonly EntityModel Model;
        private readonly Deserializer Deserializer;
        private readonly EntityFinder Finder;
        private readonly CardCopier Copier;

        public static CardDatabase GetInstance()
        {
            // Each call builds its own binder with singleton model, finder and instance manager,
            // so every instance returned is an independent database.
            InjectionBinder binder = CreateBinder();
            var model = binder.GetInstance<EntityModel>();
            var deserializer = binder.GetInstance<Deserializer>();
            var finder = binder.GetInstance<EntityFinder>();
            // The copier gets the template model so that effect entity ids stored on templates
            // resolve there.
            var copier = new CardCopier(model);
            return new CardDatabase(model, deserializer, finder, copier);
        }

        private static InjectionBinder CreateBinder()
        {
            var binder = new InjectionBinder();
            binder.Bind<IInjector>().ToValue(binder.injector);
            binder.Bind<InstanceManager>().ToSingleton();
            binder.Bind<EntityModel>().ToSingleton();
            binder.Bind<EntityFinder>().ToSingleton();
            DeserializationBinder.BindDeserializers(binder.injector);
            return binder;
        }

        public CardDatabase(EntityModel model, Deserializer deserializer, EntityFinder finder, CardCopier copier)
        {
            this.Model = model;
            this.Deserializer = deserializer;
            this.Finder = finder;
            this.Copier = copier;
        }

        public virtual int MapCardData(Dictionary<string, object> entityData)
        {
            var entity = this.Model.CreateEntity();
            // With null data nothing is deserialized, but an empty entity is still created and its
            // id returned.
            DeserializeIntoEntity(entityData, entity);

            return entity.Id;
        }

        public virtual Entity CreateEntity(int id, EntityModel model, InstanceManager instances)
        {
            Entity backingEntity = GetBackingEntity(id);
            // An unknown id returns null before anything is created, so the caller's model gains
            // no entity.
            if (backingEntity == null)
            {
                return null;
            }
            // The new entity lives in the caller's model. The template in this database's model
            // stays unchanged.
            Entity entity = model.CreateEntity();
            PopulateEntity(backingEntity, entity, model, instances);
            return entity;
        }

        public virtual void PopulateEntity(int id, Entity target, EntityModel model, InstanceManager instances)
        {
            Entity backingEntity = GetBackingEntity(id);
            // An unknown id leaves the target exactly as it was.
            if (backingEntity != null)
            {
                PopulateEntity(backingEntity, target, model, instances);
            }
        }

        private void PopulateEntity(Entity source, Entity target, EntityModel model, InstanceManager instances)
        {
            this.Copier.Copy(source, target, model, instances);
        }

        private void DeserializeIntoEntity(Dictionary<string, object> entityData, Entity entity)
        {
            if (entityData != null)
            {
                this.Deserializer.Deserialize(entity, entityData);
            }
        }

        public Entity GetBackingEntity(int id)
        {
            return this.Model.GetEntityById(id);
        }

        public IList<Entity> FindEntities(EntityQuery query)
        {
            return this.Finder.FindEntities(query);
        }

        public IList<Entity> FindEntities(EntityQuery query, EntityQueryContext context)
        {
            return this.Finder.FindEntities(query, context);
        }
    }
}
