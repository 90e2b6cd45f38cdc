/*
 * Asset holding the hero headers list and a colour-sprite parameter for the header icons.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.DeckSelector;
using UnityEngine;

namespace BravoNor.UI.FancyDeckSelector
{
	public class FancyDeckSelectorAssets : ScriptableObject
	{
		public List<HeroHeader> Headers = new List<HeroHeader>();

		public ColorSpriteParameter HeaderColorIcons;
	}
}
