/*
 * Unity view holding the text fields for ally and opponent hero levels.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using TMPro;

namespace BravoNor.HeroLevels
{
	public class HeroLevelView : View
	{
		public TextMeshPro AllyHeroLevel;
		public TextMeshPro OpponentHeroLevel;
	}
}
