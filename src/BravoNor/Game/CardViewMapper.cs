/*
 * Wraps card-view creation so that a loaded view is set up before the caller sees it. When the
 * factory's callback fires, the card data is stored on the view. The frame's attack, health and
 * triggered icons are seeded from the backing entity for the card's guid. The view is registered
 * under its entity id in EntityViewMapper, as a replacement or a regular entry. Only then is the
 * caller's callback invoked. Creation always uses the factory's default configuration.
 */
using System;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Records;
using UnityEngine;
using System.Collections.Generic;

namespace BravoNor.Game
{
	public class CardViewMapper
	{
        [Inject]
        public EntityViewMapper ViewMapper { private get; set; }

        [Inject]
		public CardViewFactory CardViewFactory { private get; set; }

        [Inject] 
	    public CardEntityFactory CardEntityFactory { private get; set; }

	    [Inject]
	    public CardViewIconUtils IconUtils { private get; set; }

        public virtual void CreateCardAsync(CardIdData card, Action<CardView> onCardViewCreated, GameObject parentGameObjectDuringCreation, bool replaceViewObject = false)
        {
            // The closure captures card and replaceViewObject, so each request maps the data it
            // was started with.
            Action<CardView> onCardLoaded = cardView =>
            {
                MapCardView(cardView, card, replaceViewObject);
                // Runs after mapping, so the caller can already look the view up by entity id.
                onCardViewCreated(cardView);
            };
			
			CardViewFactory.CreateCardAsync(card.CardGuid, parentGameObjectDuringCreation, onCardLoaded);
        }

        private void MapCardView(CardView cardView, CardIdData cardData, bool replaceViewObject = false)
        {
            cardView.SetCardIdData(cardData);
            InitializeFrameIcons(cardView, cardData.CardGuid);

            // A replacement goes into a separate slot. CardViewDeleter.DeleteReplacedCard clears
            // that slot.
            if (replaceViewObject)
            {
                ViewMapper.AddReplacementViewObject(cardData.EntityId, cardView);
            }
            else
            {
                ViewMapper.AddViewObject(cardData.EntityId, cardView);
            }
        }

        private void InitializeFrameIcons(CardView cardView, int cardGuid)
        {
            // The entity comes from the card's guid, not its entity id, so the icons show the
            // card's base abilities. If the entity is null, both lists come back empty and the
            // triggered icon is turned off.
            Entity entity = CardEntityFactory.GetBackingEntity(cardGuid);

            List<SpecialAbilityType> attackSpritePresenceList = IconUtils.GetCardBaseAttackSpriteType(entity);
            List<SpecialAbilityType> healthSpritePresenceList = IconUtils.GetCardBaseHealthSpriteType(entity);

            CardFrameView cardFrameView = cardView.GetFrame();

            foreach (SpecialAbilityType attackSpriteType in attackSpritePresenceList)
            {
                // Icons are added in the order the helper returns them.
                cardFrameView.AddAttackSprite(attackSpriteType);
            }

            foreach (SpecialAbilityType healthSpriteType in healthSpritePresenceList)
            {
                cardFrameView.AddHealthSprite(healthSpriteType);
            }
            cardFrameView.SetTriggeredIconActive(IconUtils.GetEnableTriggeredIcon(entity));
            // Refreshed after the active flag is set, so the frame shows the new state.
            cardFrameView.RefreshTriggeredIcon();

        }
    }
}
