/*
 * Builds small entity models by hand and checks what the EntityFinder returns for each kind of
 * query: composite all and any queries against the intersection and union of their parts,
 * component presence by class and by the Faction type, lanes beside the querying entity, fighters
 * behind it in its lane, and a deep copy that outlives its pooled original. Each test creates its
 * entities on the shared Model before it queries, because the Finder reads that same model. The
 * assertions expect results in ascending id order.
 */
using System.Collections.Generic;
using System.Linq;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Queries;
using BravoNor.Engine.Utilities;
using Xunit;

namespace BravoNor.Tests.Engine
{
    // Queries pick the entities that effects, targets and conditions act on.
    public class RulesQueryTests
    {
        private readonly EntityModel Model = new EntityModel();
        /// <summary>
        /// Built in the constructor over Model; xUnit makes a new instance for each test, so each
        /// test starts with an empty model.
        /// </summary>
        private readonly EntityFinder Finder;

        public RulesQueryTests()
        {
            Finder = new EntityFinder(Model);
        }

        /// <summary>
        /// Adds a Health whose maximum is maxHealth and applies damage to it; Fighter(2, 2) is the
        /// dead card that the NotQuery over ZeroHealthQuery drops, and isCard false gives a
        /// non-card such as the hero.
        /// </summary>
        private Entity Fighter(int maxHealth, int damage, bool isCard = true)
        {
            Entity entity = Model.CreateEntity();
            if (isCard) entity.AddComponent<Card>();
            var health = entity.AddComponent<Health>();
            health.MaxHealth.BaseValue = maxHealth;
            health.TakeDamage(damage);
            return entity;
        }

        private List<int> Ids(EntityQuery query)
        {
            return Finder.FindEntities(query).Select(e => e.Id).ToList();
        }

        [Fact]
        public void CompositeQueriesPickExactlyWhatTheirPartsPick()
        {
            Entity healthyCard = Fighter(3, 0);
            Entity deadCard = Fighter(2, 2);
            Entity hero = Fighter(20, 5, isCard: false);
            // A card with no Health component at all; the first assertion expects it to pass the
            // not-dead query.
            Entity trick = Model.CreateEntity();
            trick.AddComponent<Card>();

            EntityQuery isCard = new HasComponentQuery(typeof(Card));
            EntityQuery notDead = new NotQuery { Query = new ZeroHealthQuery() };
            List<int> cards = Ids(isCard), living = Ids(notDead);

            var all = new CompositeAllQuery();
            all.AddQuery(isCard);
            all.AddQuery(notDead);
            var any = new CompositeAnyQuery();
            any.AddQuery(isCard);
            any.AddQuery(notDead);

            Assert.Equal(new[] { healthyCard.Id, trick.Id }, Ids(all));
            Assert.Equal(cards.Intersect(living).OrderBy(i => i), Ids(all));
            Assert.Equal(cards.Union(living).OrderBy(i => i), Ids(any));
            Assert.DoesNotContain(deadCard.Id, Ids(all));
            Assert.DoesNotContain(hero.Id, Ids(all));
            // With no parts, an all-query matches every entity in the model and an any-query
            // matches none.
            Assert.Equal(Model.Entities.Count, Ids(new CompositeAllQuery()).Count);
            Assert.Empty(Ids(new CompositeAnyQuery()));
        }

        [Fact]
        public void ComponentQueriesFollowTheEntityExactTypeRuleButAcceptMarkerInterfaces()
        {
            Entity plant = Model.CreateEntity();
            plant.AddComponent<Plants>();
            Entity zombie = Model.CreateEntity();
            zombie.AddComponent<Zombies>();
            // A bare entity with id zombie.Id + 1, which the LacksComponentQuery over Plants picks
            // along with the zombie.
            Model.CreateEntity();

            Assert.Equal(new[] { plant.Id }, Ids(new HasComponentQuery(typeof(Plants))));
            // Querying by Faction returns both the Plants and the Zombies entity.
            Assert.Equal(new[] { plant.Id, zombie.Id }, Ids(new HasComponentQuery(typeof(Faction))));
            Assert.Equal(new[] { zombie.Id, zombie.Id + 1 }, Ids(new LacksComponentQuery(typeof(Plants))));
        }

        [Fact]
        public void AdjacentLaneQueryPicksOnlyTheLaneOnTheAskedSide()
        {
            var lanes = new List<Entity>();
            for (int i = 0; i < 5; i++)
            {
                Entity lane = Model.CreateEntity();
                lane.AddComponent<Lane>().CombatOrderIndex = i;
                lanes.Add(lane);
            }
            Entity fighter = Fighter(2, 0);
            fighter.AddComponent<LaneElement>().LaneIds.Add(lanes[2].Id);
            // Lane queries work relative to SelfId; the fighter sits in the lane with combat index
            // 2, so Left yields index 1, Right yields 3 and Any yields both.
            Finder.QueryContext.SelfId = fighter.Id;

            Assert.Equal(new[] { lanes[1].Id }, Ids(new AdjacentLaneQuery { Side = InAdjacentLaneQuery.Direction.Left }));
            Assert.Equal(new[] { lanes[3].Id }, Ids(new AdjacentLaneQuery { Side = InAdjacentLaneQuery.Direction.Right }));
            Assert.Equal(new[] { lanes[1].Id, lanes[3].Id }, Ids(new AdjacentLaneQuery { Side = InAdjacentLaneQuery.Direction.Any }));
        }

        [Fact]
        public void BehindSameLaneQueryPicksOnlySelfsSideBehindTheFrontFighter()
        {
            Entity laneEntity = Model.CreateEntity();
            var lane = laneEntity.AddComponent<Lane>();
            Entity front = Fighter(2, 0), behind = Fighter(2, 0), opponent = Fighter(2, 0);
            // Player 1's fighters are added front first; queried from front, only behind is
            // returned, not the opponent on player 2's side.
            lane.AddFighterForPlayer(1, front.Id);
            lane.AddFighterForPlayer(1, behind.Id);
            lane.AddFighterForPlayer(2, opponent.Id);
            foreach (Entity fighter in new[] { front, behind, opponent })
            {
                fighter.AddComponent<LaneElement>().LaneIds.Add(laneEntity.Id);
            }
            Finder.QueryContext.SelfId = front.Id;

            Assert.Equal(new[] { behind.Id }, Ids(new BehindSameLaneQuery()));
        }

        [Fact]
        public void ADeepCopiedCompositeMatchesAloneAfterTheOriginalGoesBackToThePool()
        {
            Entity healthyCard = Fighter(3, 0);
            Fighter(2, 2);
            var instances = new InstanceManager { Injector = InjectorUtil.CreateInjector() };
            var original = instances.Acquire<CompositeAllQuery>(false);
            original.AddQuery(new HasComponentQuery(typeof(Card)));
            original.AddQuery(new NotQuery { Query = new ZeroHealthQuery() });

            // The copy is taken before Return, which empties the original's Queries, so the copy
            // must still match on its own afterwards.
            EntityQuery copy = EntityQueryUtils.DeepCopy(original, instances);
            instances.Return(original);

            Assert.Empty(original.Queries);
            Assert.Equal(new[] { healthyCard.Id }, Ids(copy));
        }
    }
}
