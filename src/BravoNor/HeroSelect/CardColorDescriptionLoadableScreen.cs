/*
 * Loads the card color description prefab and passes the stored CardColor to its view once the
 * prefab is instantiated.
 */
using BravoNor.Common;
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.HeroSelect
{
	public class CardColorDescriptionLoadableScreen : PrefabListLoadableScreen
	{
		public CardColor CardColor;

		protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
		{
			CardColorDescriptionScreenView component = instantiatedObject.GetComponent<CardColorDescriptionScreenView>();
			// A prefab without that view is left as it is.
			if (component != null)
			{
				component.SetCardColor(CardColor);
			}
		}
	}
}
