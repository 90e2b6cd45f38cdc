/*
 * Builds heroes from an asset id alone, with no player entity. The sync path gives a shell with an
 * avatar and a preloaded block prefab, but no player id, target icon, block instance or damage
 * dispatcher. The async path starts two loads, one for the shell prefab and one for the avatar
 * prefab. A private coordinator waits for both, clones them, joins them and passes the hero to the
 * caller. The two load requests are returned as one combined request.
 */
using System;
using BravoNor.Common;
using strange.extensions.context.api;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Game
{
	public class HeroViewFromGuidFactory
	{
		[Inject]
		public ResourceInstantiator ResourceInstantiator { private get; set; }
		
		[Inject]
		public GameObjectInstantiator GameObjectInstantiator { private get; set; }

		public virtual HeroView CreateHero(string heroAssetId)
		{
			var heroAvatar = CreateAvatar(heroAssetId);
			var heroView = ResourceInstantiator.InstantiatePrefab<HeroView, HeroViewComponent>(HeroViewFactory.HERO_PREFAB);
			heroView.SetAvatar(heroAvatar);
			// Only loads the block prefab resource; nothing is instantiated from it here.
			heroView.Preload(ResourceInstantiator);
			return heroView;
		}

		private HeroAvatarView CreateAvatar(string heroAssetId)
		{
			var newAvatar = ResourceInstantiator.InstantiatePrefab<HeroAvatarView, HeroAvatarViewComponent>(heroAssetId);

			if (newAvatar == null)
				throw new MissingHeroAvatarException(heroAssetId);

			newAvatar.PrefabPath = heroAssetId;
			return newAvatar;
		}

		public ResourceLoadRequest CreateHeroAsync(string heroAssetId, Action<HeroView> onCompletion)
		{
			// Each call gets its own coordinator, so overlapping async creations keep separate
			// state.
			var coordinator = new CreateHeroAsyncCoordinator(onCompletion, GameObjectInstantiator);

			var viewLoadRequest = ResourceInstantiator.LoadResourceAsync<GameObject>(HeroViewFactory.HERO_PREFAB, coordinator.OnHeroViewLoaded);
			var avatarLoadRequest = ResourceInstantiator.LoadResourceAsync<GameObject>(heroAssetId, coordinator.OnHeroAvatarViewLoaded);

			// The caller can track both loads as a single request.
			var multipleRequest = new MultipleUnityResourceLoadRequest();
			multipleRequest.AddRequest(viewLoadRequest);
			multipleRequest.AddRequest(avatarLoadRequest);

			return multipleRequest;
		}

		public ResourceLoadRequest CreateAvatarAsync(string heroAssetId, Action<HeroAvatarView> onCompletion, GameObject parent = null)
		{
			// Instantiates the avatar alone, under the given parent when one is passed.
			return ResourceInstantiator.InstantiatePrefabAsync<HeroAvatarView, HeroAvatarViewComponent>(heroAssetId, onCompletion, parent);
		}

		/// <summary>
		/// Collects the two loaded prefabs in whatever order they arrive, then builds the hero once
		/// both are present.
		/// </summary>
		private class CreateHeroAsyncCoordinator
		{
			private HeroView HeroView;
			private HeroAvatarView HeroAvatarView;
			private readonly GameObjectInstantiator Instantiator;
			private readonly Action<HeroView> OnCompletion;

			public CreateHeroAsyncCoordinator(Action<HeroView> onCompletion, GameObjectInstantiator instantiator)
			{
				OnCompletion = onCompletion;
				Instantiator = instantiator;
			}

			public void OnHeroViewLoaded(GameObject heroViewObject)
			{
				// The argument is the loaded prefab asset; its component is kept only as a source
				// to clone later.
				HeroView = heroViewObject.GetComponent<HeroView>();

				CheckForCompletion();
			}

			public void OnHeroAvatarViewLoaded(GameObject heroAvatarViewObject)
			{
				HeroAvatarView = heroAvatarViewObject.GetComponent<HeroAvatarView>();

				CheckForCompletion();
			}

			private void CheckForCompletion()
			{
				// Whichever load finishes second triggers the build; the first callback does
				// nothing further.
				if (HeroView != null && HeroAvatarView != null)
				{
					// Both clones are made without a parent and without context registration.
					var newHeroView = Instantiator.InstantiatePrefabWithoutContextAdd(HeroView.GetGameObject(), null);
					
					var heroViewComponent = newHeroView.GetComponent<HeroViewComponent>();
					
					var newAvatar = Instantiator.InstantiatePrefabWithoutContextAdd(HeroAvatarView.GetGameObject(), null);
					var avatarComponent = newAvatar.GetComponent<HeroAvatarViewComponent>();

					// The avatar is placed under the cloned shell before the caller receives it.
					heroViewComponent.SetAvatar(avatarComponent);
					
					OnCompletion(heroViewComponent);
				}
			}
		}
	}
}
