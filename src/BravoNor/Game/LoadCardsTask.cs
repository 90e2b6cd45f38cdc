/*
 * Loads a batch of card views asynchronously and parks each finished view under the root view at
 * an offscreen spot. Once the count of pending cards reaches zero, it fires CompleteSignal with
 * ProcessorData. LoadCardsTaskFactory fills the public fields before Start is called.
 */
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.signal.impl;
using BravoNor.Engine;
using BravoNor.Engine.Records;
using UnityEngine;

namespace BravoNor.Game
{
    public class LoadCardsTask
    {
        private static readonly Vector3 OffscreenPosition = new Vector3(100, 100, 0);
 
        [Inject] public CardViewMapper CardViewMapper { private get; set; }
        [Inject(ContextKeys.CONTEXT_VIEW)] public GameObject RootView { private get; set; }
 
        public List<CardIdData> CardsToLoad;
	    public Signal<object> CompleteSignal = new Signal<object>();
	    public object ProcessorData;
	    public GameObject ParentGameObjectDuringCreation;
	    public bool ReplaceViewObject = false;
	    
	    /// <summary>
	    /// Counts down from CardsToLoad.Count, with one decrement per finished card.
	    /// </summary>
	    private int NumCardsToLoad;

	    public virtual void Start()
	    {
		    NumCardsToLoad = CardsToLoad.Count;
		    // This check runs before any load begins, so an empty list completes at once; with no
		    // cards the loop never runs and nothing else would dispatch.
		    DispatchCompleteIfAllCardsLoaded();
		    foreach (CardIdData card in CardsToLoad)
		    {
			    CardViewMapper.CreateCardAsync(card, HandleCardLoadComplete, ParentGameObjectDuringCreation, ReplaceViewObject);
		    }
        }

        public void HandleCardLoadComplete(CardView cardView)
		{
			cardView.GetGameObject().transform.SetParent(RootView.transform);
			cardView.SetPosition(OffscreenPosition);
		    NumCardsToLoad--;
		    DispatchCompleteIfAllCardsLoaded();
        }

 		private void DispatchCompleteIfAllCardsLoaded()
 		{
 		    if (NumCardsToLoad == 0)
		    {
		        CompleteSignal.Dispatch(ProcessorData);
		    }
 		}
    }
}
