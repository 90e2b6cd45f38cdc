/*
 * An effect animation that finds the card view for CardId, tells it the ability was granted, and,
 * when the card belongs to the local player, spawns an effect under that card before signalling
 * completion. All of this happens inside OnStarted, so IsCompleted and CanYield both report true
 * without waiting. Only the Mustache type has an effect prefab; other types still reach the card
 * view but spawn nothing.
 */
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
	public class AddGrantableAbilityAnimation : EffectAnimation
    {
		private const string MUSTACHE_FX_PATH = "Prefabs/FX/Mustache";

		public int CardId;
		public GrantableAbilityType AbilityType;

		public AddGrantableAbilityAnimation()
        {

        }

		[Inject]
		public EntityViewMapper ViewMap { private get; set; }

		[Inject]
		public ResourceInstantiator ResourceLoader { private get; set; }
		[Inject]
		public GameModel GameModel { private get; set; }

		public override bool IsCompleted()
		{
			return true;
		}

		public override bool CanYield()
		{
			return true;
		}

		protected override void OnStarted()
		{
			CardView cardView = ViewMap.GetViewObject<CardView>(CardId);
			cardView.HandleAbilityGranted(AbilityType);

			if (GameModel.IsLocalPlayersCard(cardView.GetCardEntityId()))
			{
				AddEffectAnimation(cardView);
			}

			CompleteSignal.Dispatch(this);
		}
		private void AddEffectAnimation(ViewObject card)
		{
			GameObject gameObject = card.GetGameObject();

			GrantableAbilityType type = AbilityType;
			// Only Mustache has an effect; any other ability type adds nothing visual.
			switch(type)
			{
				case GrantableAbilityType.Mustache:
					PlaySimpleFx(MUSTACHE_FX_PATH, gameObject);
					break;
			}
		}

		private void PlaySimpleFx(string assetPath, GameObject parent)
		{
			var fx = ResourceLoader.InstantiatePrefabWithoutContextAdd(assetPath, parent);
			// A null instance is skipped, so the animation still completes with no effect shown.
			if (null != fx)
			{
				// Zeroing the local position puts the effect at the origin of the card object it
				// was parented to.
				fx.transform.localPosition = Vector3.zero;
				fx.GetOrAddComponent<DestroyAfterAnimation>();
			}
		}
    }
}
