/*
 * Builds a fully wired hero for a player entity. It creates the avatar from the player's hero
 * asset id, builds a target icon, instantiates the shell prefab, then runs the hero's setup steps
 * in their required order.
 */
using BravoNor.Common;
using strange.extensions.context.api;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Game
{
	public class HeroViewFactory
	{
		/// <summary>
		/// Also used by HeroViewFromGuidFactory, so both factories share one shell prefab.
		/// </summary>
		public const string HERO_PREFAB = "Prefabs/Heroes/HeroShell";

		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject ParentView { private get; set; }
		
		[Inject]
		public ResourceInstantiator ResourceInstantiator { private get; set; }
		
		[Inject]
		public HeroDamageSignal DamageEventSignal { private get; set; }
		
		[Inject]
		public TargetIconViewFactory TargetIconFactory { private get; set; }

		public virtual HeroView CreateHero(Entity playerEntity)
		{
			var heroAvatar = CreateAvatar(playerEntity);
			var targetIcon = TargetIconFactory.CreateView(ResourceInstantiator);

			var newHero = ResourceInstantiator.InstantiatePrefab<HeroView, HeroViewComponent>(HERO_PREFAB);
			
			newHero.SetData(playerEntity);
			// The avatar must be set before Preload, which asks it for the block prefab path.
			newHero.SetAvatar(heroAvatar);
			newHero.SetTargetIcon(targetIcon);
			newHero.Preload(ResourceInstantiator);
			// Needs the resource from Preload; the block object is placed under the context view.
			newHero.PreInstantiateBlockPrefab(ResourceInstantiator, ParentView);
			newHero.SetDamageEventDispatcher(DamageEventSignal);

			return newHero;
		}

		private HeroAvatarView CreateAvatar(Entity playerEntity)
		{
			var heroAssetId = PlayerUtils.GetHeroAssetIdFromPlayer(playerEntity);
			
			return CreateAvatar(heroAssetId);
		}

		private HeroAvatarView CreateAvatar(string heroAssetId)
		{
			var newAvatar = ResourceInstantiator.InstantiatePrefab<HeroAvatarView, HeroAvatarViewComponent>(heroAssetId);

			// A failed instantiation becomes MissingHeroAvatarException carrying the id.
			if (newAvatar == null)
				throw new MissingHeroAvatarException(heroAssetId);

			// Records which asset id the avatar came from.
			newAvatar.PrefabPath = heroAssetId;
			return newAvatar;
		}
	}
}
