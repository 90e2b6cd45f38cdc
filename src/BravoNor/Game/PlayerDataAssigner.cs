/*
 * Connects each player entity to a scene PlayerViewComponent by matching whether each one is
 * local. For the matched view, it pulls the sun, life and hand views from the non-entity mapper
 * and seeds the sun count from the entity. It binds the hand view to the player's hand entity and
 * creates a hero view under the HeroPosition transform. Both the player view and the hand view are
 * registered in the EntityViewMapper under their entity ids. Later lookups, such as
 * GetViewObject<HandView>(handId), depend on that registration, so this must run after the player
 * entities and scene views exist.
 */
using System;
using System.Collections.Generic;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.Game {
    public class PlayerDataAssigner {
        [Inject]
        public PlayerEntityFinder PlayerEntityFinder { private get; set; }
        [Inject]
        public EntityViewMapper EntityViewMapper { private get; set;}
        [Inject]
        public NonEntityViewMapper NonEntityViewMapper { private get; set; }
        [Inject]
        public GameModel GameModel { private get; set; }
        [Inject]
        public EntityModel EntityModel { private get; set; }
        [Inject]
        public HeroViewFactory HeroViewFactory { private get; set; }

        public void AssignPlayerData() {
            // The scene is searched once, and every player is matched against the same array.
            PlayerViewComponent[] playerViews = UnityEngine.Object.FindObjectsOfType<PlayerViewComponent>();

            List<Entity> playerEntities = PlayerEntityFinder.FindPlayerEntities();
            foreach ( Entity playerEntity in playerEntities ) {
                AssignPlayerToView(playerEntity, playerViews);
            }
        }

        private void AssignPlayerToView(Entity playerEntity, IEnumerable<PlayerViewComponent> playerViews) {
            bool isLocalPlayer = GameModel.IsLocalPlayer(playerEntity);
            foreach ( PlayerViewComponent playerView in playerViews ) {

                // The first view whose IsLocal matches is used and the loop stops. A player with
                // no matching view is left without any view.
                if (isLocalPlayer == playerView.IsLocal()) {
                    AssignPlayerViewElements(playerEntity, playerView);
                    AddHeroViewToPlayerView(playerEntity, playerView);
                    // SetData comes last, after the sun, hand, life and hero views have been set
                    // on the component.
                    playerView.SetData( playerEntity );
                    break;
                }
            }
        }

        private void AddHeroViewToPlayerView( Entity playerEntity, PlayerViewComponent playerView ) {
            HeroView heroView = HeroViewFactory.CreateHero( playerEntity );
            // Assigning transform.parent keeps the world pose, so the local position, scale and
            // rotation are reset to place the hero exactly on HeroPosition.
            heroView.GetGameObject().transform.parent = playerView.HeroPosition.transform;
            heroView.GetGameObject().transform.localPosition = Vector3.zero;
            heroView.GetGameObject().transform.localScale = Vector3.one;
            heroView.GetGameObject().transform.localRotation = Quaternion.identity;
            playerView.HeroView = heroView;
        }

        private void AssignPlayerViewElements(Entity playerEntity, PlayerViewComponent playerView) {
            SunCountView sunView = NonEntityViewMapper.GetViewObject<SunCountView>( playerView.SunViewId );
            LifeViewComponent lifeView = NonEntityViewMapper.GetViewObject<LifeViewComponent>( playerView.LifeViewId );
            HandView handView = NonEntityViewMapper.GetViewObject<HandView>( playerView.HandViewId );
            
            SunCounter sunCounter = playerEntity.GetComponent<SunCounter>();
            sunView.SetEntityId( playerEntity.Id );
            // The sun view starts from the counter's BaseValue.
            sunView.SetAvailableSun( sunCounter.Amount.BaseValue );

            AssignHandEntityToView(playerEntity, handView);

            playerView.SunView = sunView;
            playerView.HandView = handView;
            playerView.LifeViewComponent = lifeView;

            // The player view is registered under the player entity's id, and the hand view is
            // registered separately under the hand entity's id.
            EntityViewMapper.AddViewObject( playerEntity.Id, playerView );
        }

        private void AssignHandEntityToView(Entity playerEntity, HandView handView) {
            Entity handEntity = PlayerUtils.GetHandEntityFromPlayer( playerEntity, EntityModel );
            handView.SetData( handEntity );
            EntityViewMapper.AddViewObject( handEntity.Id, handView );
        }

        
    }
}
