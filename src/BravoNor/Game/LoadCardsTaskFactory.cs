/*
 * Builds LoadCardsTask instances through the injector and wires their inputs: the card list, a
 * completion listener, the data to pass back, and an offscreen parent for views being created. The
 * parent object is made once per factory, placed under the root view at OffscreenPosition, and
 * handed to every task this factory creates afterward.
 */
using System;
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using BravoNor.Engine.Records;
using UnityEngine;

namespace BravoNor.Game
{
    public class LoadCardsTaskFactory
    {
        private static readonly Vector3 OffscreenPosition = new Vector3(100, 100);

        [Inject] public IInjector Injector { private get; set; }

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject RootView { private get; set; }

        private GameObject OffScreenParentGameObject;

        /// <summary>
        /// Wraps the single card in a one-item list, so it takes the same path as a batch.
        /// </summary>
        public virtual LoadCardsTask CreateLoadCardTask(CardIdData cardToLoad, Action<object> onComplete, object dataToPassBack)
        {
            List<CardIdData> cards = new List<CardIdData> { cardToLoad };
            return CreateLoadCardsTask(cards, onComplete, dataToPassBack);
        }

        public virtual LoadCardsTask CreateLoadCardsTask(List<CardIdData> cardsToLoad, Action<object> onComplete, object dataToPassBack)
        {
            LoadCardsTask loadCardTask = Injector.binder.GetInstance<LoadCardsTask>();
            loadCardTask.ParentGameObjectDuringCreation = GetOrCreateOffScreenParentGameObject();
            loadCardTask.CardsToLoad = cardsToLoad;
            // The listener receives ProcessorData, which is set to dataToPassBack on the next
            // line.
            loadCardTask.CompleteSignal.AddListener(onComplete);
            loadCardTask.ProcessorData = dataToPassBack;
            return loadCardTask;
        }

        private GameObject GetOrCreateOffScreenParentGameObject()
        {
            if (OffScreenParentGameObject == null)
            {
                OffScreenParentGameObject = new GameObject();
                OffScreenParentGameObject.transform.SetParent(RootView.transform);
                OffScreenParentGameObject.transform.position = OffscreenPosition;
            }
            return OffScreenParentGameObject;
        }
    }
}
