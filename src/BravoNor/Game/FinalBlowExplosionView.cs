using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Game
{
	/// <summary>
	/// The explosion shown on one hero when the blow that ends the game lands.
	/// </summary>
	public class FinalBlowExplosionView : View
	{
		public bool IsLocal;

		public GameObject Explosion;

		public void Explode()
		{
			if (Explosion != null)
			{
				Explosion.SetActive(true);
			}
		}
	}
}
