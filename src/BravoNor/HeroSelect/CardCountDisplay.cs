/*
 * Plain component that exposes a TextMeshPro label other code can set to show a card count; it has
 * no logic of its own.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BravoNor.CardInspection;

namespace BravoNor.HeroSelect
{
	public class CardCountDisplay : MonoBehaviour
	{
		public TextMeshProUGUI Label;
	}
}
