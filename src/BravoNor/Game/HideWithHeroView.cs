/*
 * Hides by deactivating its GameObject, and shows by reactivating it.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Game
{
	public class HideWithHeroView : View
	{
		public void SetHidden(bool hide)
		{
			gameObject.SetActive(!hide);
		}
	}
}
