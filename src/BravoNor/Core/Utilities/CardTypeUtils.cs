using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Answers what kind of card an entity of the game model is, from its components.
    /// </summary>
    public class CardTypeUtils
    {
        [Inject]
        public EntityModel Model { private get; set; }

        public virtual bool IsType<T>(int entityId) where T : class, Component
        {
            var entity = Model.GetEntityById(entityId);
            return entity != null && entity.HasComponent<T>();
        }

        /// <summary>
        /// A fighter is a card that carries both attack and health.
        /// </summary>
        public virtual bool IsFighterCard(int entityId)
        {
            return IsType<Card>(entityId) && IsType<Attack>(entityId) && IsType<Health>(entityId);
        }

        public virtual bool IsSuperPower(int entityId)
        {
            return IsType<Superpower>(entityId);
        }

        public virtual bool IsBurstCard(int entityId)
        {
            return IsType<Burst>(entityId);
        }

        public virtual bool IsEnvironment(int entityId)
        {
            return IsType<Environment>(entityId);
        }

        /// <summary>
        /// True when the card is the first superpower of the hero that the player plays.
        /// </summary>
        public virtual bool IsPrimarySuperPowerForPlayer(int cardEntityId, int playerId, HeroDataService heroDataService)
        {
            var heroId = PlayerUtils.GetHeroIdFromPlayer(Model.GetEntityById(playerId));
            if (heroId == null)
            {
                return false;
            }
            var superpowers = heroDataService.GetHero(heroId).SuperpowerCardIds;
            return superpowers.Count > 0 && superpowers[0] == Card.GetGuid(Model.GetEntityById(cardEntityId));
        }

        public virtual bool IsRarity(int entityId, RarityValue rarity)
        {
            var component = Model.GetComponentByEntityId<Rarity>(entityId);
            return component != null && component.Value == rarity;
        }

        public virtual FactionType GetFactionType(int entityId)
        {
            return FactionUtils.GetFactionType(Model, entityId);
        }

        /// <summary>
        /// 0 for an entity without health.
        /// </summary>
        public virtual int GetCardHealth(int entityId)
        {
            var health = Model.GetComponentByEntityId<Health>(entityId);
            return health == null ? 0 : health.CalculateHealth();
        }

        /// <summary>
        /// 0 for an entity without attack.
        /// </summary>
        public virtual int GetCardAttack(int entityId)
        {
            var attack = Model.GetComponentByEntityId<Attack>(entityId);
            return attack == null ? 0 : attack.CalculateAttack();
        }
    }
}
