using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Questions about single entities: the static members read an entity directly, the instance
    /// members look an id up in the injected model.
    /// </summary>
    public class EntityUtils
    {
        /// <summary>
        /// An entity id that has not been assigned.
        /// </summary>
        public const int UNINITIALIZED_ENTITY_ID = -1;

        [Inject]
        public EntityModel Model { private get; set; }

        public static bool IsType<T>(Entity entity) where T : class, Component
        {
            return entity.HasComponent<T>();
        }

        /// <summary>
        /// The ability counts while it holds at least one counter.
        /// </summary>
        public static bool HasGrantableAbility<T>(Entity entity) where T : GrantableAbility
        {
            var ability = entity.GetComponent<T>();
            return ability != null && ability.IsActive();
        }

        /// <summary>
        /// True for an ability that is there and active.
        /// </summary>
        public static bool HasGrantableAbility<T>(T ability) where T : GrantableAbility
        {
            return ability != null && ability.IsActive();
        }

        /// <summary>
        /// The owning player's id, or -1 for an entity without an owner.
        /// </summary>
        public static int GetOwnerId(Entity entity)
        {
            var owner = entity.GetComponent<Owner>();
            return owner == null ? UNINITIALIZED_ENTITY_ID : owner.OwnerId;
        }

        public virtual int GetOwnerId(int entityId)
        {
            return GetOwnerId(Model.GetEntityById(entityId));
        }

        public virtual bool IsLane(int entityId)
        {
            return Model.GetComponentByEntityId<Lane>(entityId) != null;
        }

        /// <summary>
        /// The lane's terrain; None for a lane without one.
        /// </summary>
        public virtual LaneType GetLaneType(int laneId)
        {
            var lane = Model.GetEntityById(laneId);
            if (lane.HasComponent<HighgroundTerrain>())
            {
                return LaneType.Highground;
            }
            if (lane.HasComponent<WaterTerrain>())
            {
                return LaneType.Water;
            }
            return lane.HasComponent<GrassTerrain>() ? LaneType.Grass : LaneType.None;
        }

        public virtual bool IsPlayerThatCanMulligan(int playerId)
        {
            return Model.GetComponentByEntityId<Mulligan>(playerId) != null;
        }

        public virtual bool IsPlayerWithTurnTimer(int playerId)
        {
            return Model.GetComponentByEntityId<TimedTurns>(playerId) != null;
        }

        /// <summary>
        /// The lane the fighter stands in, or -1 when it is in none.
        /// </summary>
        public virtual int GetLaneIdForFighter(int fighterId)
        {
            var element = Model.GetComponentByEntityId<LaneElement>(fighterId);
            return element == null || element.LaneIds.Count == 0 ? UNINITIALIZED_ENTITY_ID : element.LaneIds[0];
        }

        /// <summary>
        /// The fighter's place among its owner's fighters in its lane (0 is the front), or -1.
        /// </summary>
        public virtual int GetPositionInLane(int fighterId)
        {
            var laneId = GetLaneIdForFighter(fighterId);
            if (laneId == UNINITIALIZED_ENTITY_ID)
            {
                return UNINITIALIZED_ENTITY_ID;
            }
            var fighters = Model.GetComponentByEntityId<Lane>(laneId).GetFightersForPlayer(GetOwnerId(fighterId));
            return fighters == null ? UNINITIALIZED_ENTITY_ID : fighters.IndexOf(fighterId);
        }

        public virtual int GetNumFightersInLaneForPlayer(int laneId, int playerId)
        {
            var fighters = Model.GetComponentByEntityId<Lane>(laneId).GetFightersForPlayer(playerId);
            return fighters == null ? 0 : fighters.Count;
        }
    }
}
