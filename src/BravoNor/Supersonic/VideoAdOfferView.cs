/*
 * Switches the offer widget between three states by toggling three object lists assigned in the
 * inspector. Each Show method deactivates the other two lists before activating its own, so an
 * object that appears in several lists ends up active whenever its own state is chosen. WatchAdd
 * raises the signal the mediator listens to, and Disable hides the whole widget object.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Supersonic
{
	public class VideoAdOfferView : View
	{
		public List<GameObject> GameObjectsToShowWhenAdIsAvailable;
		public List<GameObject> GameObjectsToShowWhenAdIsNotAvailable;
		public List<GameObject> GameObjectsToShowWhenOffline;
		public Signal WatchAddSignal = new Signal();

		public void ShowAdAvailable()
		{
			SetActiveOn(GameObjectsToShowWhenAdIsNotAvailable, false);
			SetActiveOn(GameObjectsToShowWhenOffline, false);
			SetActiveOn(GameObjectsToShowWhenAdIsAvailable, true);
		}

		public void ShowAdNotAvailable()
		{
			SetActiveOn(GameObjectsToShowWhenOffline, false);
			SetActiveOn(GameObjectsToShowWhenAdIsAvailable, false);
			SetActiveOn(GameObjectsToShowWhenAdIsNotAvailable, true);
		}

		public void ShowOffline()
		{
			SetActiveOn(GameObjectsToShowWhenAdIsAvailable, false);
			SetActiveOn(GameObjectsToShowWhenAdIsNotAvailable, false);
			SetActiveOn(GameObjectsToShowWhenOffline, true);
		}

		private void SetActiveOn(IEnumerable<GameObject> gameObjects, bool isActive)
		{
			// A null list or a null entry throws here, so all three lists must be assigned, even
			// if empty.
			foreach (GameObject gameObject in gameObjects)
			{
				gameObject.SetActive(isActive);
			}
		}

		public void WatchAdd()
		{
			WatchAddSignal.Dispatch();
		}

		public void Disable()
		{
			gameObject.SetActive(false);
		}
	}
}
