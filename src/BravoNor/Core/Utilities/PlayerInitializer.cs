/*
 * Creates a player entity from prepared initialization data. PlayerFactory builds the entity from
 * the parameters. Then the player guid and a Hero component are set, and the deck and superpowers
 * are initialized on that entity. InitializePlayer pairs the player id with the new entity id.
 */
namespace BravoNor.Core.Utilities
{
    using Engine;
    using Engine.Components;

    public class PlayerInitializer
    {
        [Inject]
        public PlayerFactory PlayerFactory
        {
            private get;
            set;
        }

        [Inject]
        public DeckInitializer DeckInitializer
        {
            private get;
            set;
        }

        [Inject]
        public SuperpowerInitializer SuperpowerInitializer
        {
            private get;
            set;
        }

        public virtual PlayerIdData InitializePlayer(PlayerInitializationData playerData)
        {
            var playerEntity = this.CreatePlayer(playerData);
            var result = new PlayerIdData
            {
                PlayerId = playerData.PlayerId,
                EntityId = playerEntity.Id
            };
            return result;
        }

        public Entity CreatePlayer(PlayerInitializationData playerData)
        {
            var playerEntity = this.CreatePlayerEntity(playerData);
            // This runs after the factory, whose builder has already created the player's deck and
            // superpower pool and linked them to the player.
            this.DeckInitializer.InitializeDeck(playerData, playerEntity);
            this.SuperpowerInitializer.InitializeSuperpowers(playerData, playerEntity);
            return playerEntity;
        }

        private Entity CreatePlayerEntity(PlayerInitializationData playerData)
        {
            var playerEntity = this.PlayerFactory.CreatePlayer(playerData.Parameters);
            AddPlayerGuid(playerData, playerEntity);
            AddHeroData(playerData, playerEntity);
            return playerEntity;
        }
        
        private static void AddPlayerGuid(PlayerInitializationData playerData, Entity playerEntity)
        {
            // The Player component already exists from the builder, so it is read and filled in
            // rather than added.
            playerEntity.GetComponent<Player>().Guid = playerData.PlayerId;
        }

        private static void AddHeroData(PlayerInitializationData playerData, Entity playerEntity)
        {
            // The Hero component is added here, not by the builder.
            var hero = playerEntity.AddComponent<Hero>();
            hero.Guid = playerData.HeroId;
            hero.AssetId = playerData.HeroAssetId;
        }
    }
}
