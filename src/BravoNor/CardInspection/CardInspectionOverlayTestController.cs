/*
 * Test harness that opens the inspection overlay half a second after Start. It loads every card id
 * from the card data provider, enables wrapping, shows crafting and uses the inspector-set
 * starting index. The same opening can also be run from the component's context menu in the
 * editor.
 */
using System.Collections;
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Core.Utilities;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.CardInspection
{
    public class CardInspectionOverlayTestController : View
    {
        public CardInspectionOverlayView CardInspectionOverlayView;
        /// <summary>
        /// Passed unchanged as the initially viewed index; it is not checked against the number of
        /// card ids.
        /// </summary>
        public int InitialCardIndex;

        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }

        [ContextMenu("Open Overlay")]
        private void OpenOverlay()
        {
            // Unity's bool conversion also treats a destroyed view as missing, so the method quits
            // when there is no live target.
            if (!CardInspectionOverlayView)
            {
                return;
            }

            CardInspectionOverlayConfig cardInspectionOverlayConfig = new CardInspectionOverlayConfig();

            List<int> cardIds = new List<int>();

            CardDataProvider.GetAllCardIds(cardIds);

            foreach (int cardId in cardIds)
            {
                cardInspectionOverlayConfig.ItemsToBeViewed.Add(new InspectionItem(cardId));
            }
            cardInspectionOverlayConfig.Wrapping = true;
            cardInspectionOverlayConfig.InitiallyViewedItemIndex = InitialCardIndex;
            cardInspectionOverlayConfig.ShowCrafting = true;

            CardInspectionOverlayView.Configure(cardInspectionOverlayConfig);
        }

        protected override void Start()
        {
            StartCoroutine(DelayOpenOverlay());
        }

        /// <summary>
        /// Waits 0.5 seconds of scaled game time before opening.
        /// </summary>
        IEnumerator DelayOpenOverlay()
        {
            yield return new WaitForSeconds(0.5f);

            OpenOverlay();
        }
    }
}
