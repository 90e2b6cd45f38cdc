/*
 * Shows the locked-item toast under the Transform carried by LockedItemSignal. If an
 * InvalidDeckComponent already exists anywhere under that transform, it is restarted. Otherwise
 * the toast prefab is instantiated with that object as the parent argument, so repeated signals
 * reuse one toast instead of stacking new ones.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using BravoNor.Application;

namespace BravoNor.DeckEditor
{
	public class LockedItemSignal : Signal<Transform>{}
	public class CancelLockedItemSignal : Signal{}

	public class ShowLockedItemToastCommand : HeroesCommand
	{
		const string COROUTINE_KEY = "LockedDeckToastFadeRoutine";

		[Inject]
		public Transform ParentTransform {private get;set;}
		
		[Inject]
		public ResourceInstantiator Instantiator { private get; set; }
		
		public override void Execute()
		{
			InvalidDeckComponent invalidDeckComponent = ParentTransform.gameObject.GetComponentInChildren<InvalidDeckComponent>();

			if(invalidDeckComponent != null)
			{
				invalidDeckComponent.Restart();
			}
			else
			{
				SetupNewToast();
			}
		}

		private void SetupNewToast()
		{
			Instantiator.InstantiatePrefab<InvalidDeckComponent>("Prefabs/UI/InvalidDeckToastScreen", ParentTransform.gameObject);
		}
	}
}
