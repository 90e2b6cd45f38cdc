/*
 * Starts asynchronous creation of card views. The shorter overloads fill in defaults and forward
 * to the four-argument form. The defaults are a configuration with every part enabled, or the
 * injected context root view as the parent. The four-argument form gets a CardAssetsTask from the
 * injection binder, configures it, subscribes the caller's callback to its completion signal,
 * starts it and returns its request.
 */
using BravoNor.Common;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using System;
using BravoNor.Progression;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// One flag per card part, passed unchanged to CardAssetsTask.Configure.
    /// </summary>
    public class CardViewConfiguration
    {
        public bool Avatar;
        public bool Frame;
        public bool CardBack;
        public bool InHandSprite;
        public bool TargetIcon;
        public bool Gravestone;
        public bool InGameEffects;
    }

    public class CardViewFactory
    {
		/// <summary>
		/// Backs every call that takes no configuration. It is static and has public fields, so one
		/// shared instance serves all of those calls.
		/// </summary>
		private static readonly CardViewConfiguration DefaultCardViewConfiguration = new CardViewConfiguration
		{
			Avatar = true,
			CardBack = true,
			Frame = true,
			Gravestone = true,
            InHandSprite = true,
            TargetIcon = true,
			InGameEffects = true,
        };

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject RootView { private get; set; }

		[Inject]
		public IInjectionBinder Binder { private get; set; }

        public ResourceLoadRequest CreateCardAsync(int cardGuid, GameObject parentGameObjectDuringCreation, Action<CardView> onCardLoaded)
        {
            return CreateCardAsync(cardGuid, DefaultCardViewConfiguration, parentGameObjectDuringCreation, onCardLoaded);
        }

        public ResourceLoadRequest CreateCardAsync(int cardGuid, CardViewConfiguration config, Action<CardView> onCardLoaded)
        {
            return CreateCardAsync(cardGuid, config, RootView, onCardLoaded);
        }

        public ResourceLoadRequest CreateCardAsync(int cardGuid, CardViewConfiguration config, GameObject parentGameObjectDuringCreation, Action<CardView> onCardLoaded)
        {
            CardAssetsTask task = Binder.GetInstance<CardAssetsTask>();
            task.Configure(config, cardGuid, parentGameObjectDuringCreation);
			// The listener is attached before Start, so a completion dispatched during Start still
			// reaches the caller.
			task.CompleteSignal.AddListener(onCardLoaded);
			return task.Start();
        }
    }
}
