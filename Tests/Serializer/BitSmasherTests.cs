/*
 * Builds a small engine model, round-trips it through the serialization platform into a fresh
 * model, and compares the two. Ids, the next-id counter and each entity's component types are
 * checked in order. Selected field values are then checked, down to a nested query tree inside a
 * condition component.
 */
using System.Linq;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Queries;
using BravoNor.Matchmaking;
using Xunit;

namespace BravoNor.Tests.Serializer
{
    // The precompiled model carries the engine's state between the two sides of a match.
    public class BitSmasherTests
    {
        /// <summary>
        /// Serialize turns a model into data, and Deserialize fills the EntityModel it is handed
        /// from that data.
        /// </summary>
        private readonly ModelSerializationPlatform Platform = new ModelSerializationPlatform(new global::BitSmasher());

        [Fact]
        public void AnEngineStateReadsBackEqual()
        {
            var model = new EntityModel();
            Entity lane = model.CreateEntity();
            lane.AddComponent<Lane>().CombatOrderIndex = 2;
            lane.GetComponent<Lane>().AddFighterForPlayer(7, 1);
            lane.AddComponent<WaterTerrain>();
            Entity card = model.CreateEntity();
            card.AddComponent<Card>().Guid = 1234;
            var health = card.AddComponent<Health>();
            health.MaxHealth.BaseValue = 5;
            health.TakeDamage(2);
            card.AddComponent<LaneElement>().LaneIds.Add(lane.Id);
            card.AddComponent<Tags>().TagList.Add("cheats");
            var condition = card.AddComponent<QueryEntityCondition>();
            // The finder is a composite holding a component query and a Not wrapping a tag query.
            // The copy must restore each of these concrete types, which the IsType checks below
            // confirm.
            var query = new CompositeAllQuery();
            query.AddQuery(new HasComponentQuery(typeof(Card)));
            query.AddQuery(new NotQuery { Query = new CustomTagQuery { Tag = "cheats" } });
            condition.Finder = query;
            condition.ConditionEvaluationType = QueryEntityConditionEvaluationType.Any;

            var copy = Platform.Deserialize(Platform.Serialize(model), new EntityModel());

            // The id counter is compared as well as the ids, so entities created on the copy
            // continue from the same next id.
            Assert.Equal(model.NextEntityId, copy.NextEntityId);
            Assert.Equal(model.Entities.Select(e => e.Id), copy.Entities.Select(e => e.Id));
            for (int i = 0; i < model.Entities.Count; i++)
            {
                // Entities are paired by list index, and component types are compared in sequence.
                // Both entity order and component order must therefore be kept.
                Assert.Equal(model.Entities[i].Components.Select(c => c.GetType()), copy.Entities[i].Components.Select(c => c.GetType()));
            }
            Entity cardCopy = copy.GetEntityById(card.Id);
            Assert.Equal(1234, cardCopy.GetComponent<Card>().Guid);
            Assert.Equal(3, cardCopy.GetComponent<Health>().CalculateHealth());
            Assert.Equal(new[] { lane.Id }, cardCopy.GetComponent<LaneElement>().LaneIds);
            Assert.Equal(new[] { "cheats" }, cardCopy.GetComponent<Tags>().TagList);
            Lane laneCopy = copy.GetEntityById(lane.Id).GetComponent<Lane>();
            Assert.Equal(2, laneCopy.CombatOrderIndex);
            Assert.Equal(new[] { 1 }, laneCopy.GetFightersForPlayer(7));

            var conditionCopy = cardCopy.GetComponent<QueryEntityCondition>();
            Assert.Equal(QueryEntityConditionEvaluationType.Any, conditionCopy.ConditionEvaluationType);
            var queryCopy = Assert.IsType<CompositeAllQuery>(conditionCopy.Finder);
            Assert.Equal(typeof(Card), Assert.IsType<HasComponentQuery>(queryCopy.Queries[0]).ComponentType);
            var notCopy = Assert.IsType<NotQuery>(queryCopy.Queries[1]);
            Assert.Equal("cheats", Assert.IsType<CustomTagQuery>(notCopy.Query).Tag);
        }
    }
}
