/*
 * Button view holding one card color set on the component; a press dispatches the injected
 * description signal with that color so a listener can show its description.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine.Components;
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
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;

namespace BravoNor.HeroSelect
{
	public class CardColorButtonView : View
	{
		public CardColor Color;

		[Inject]
		public ShowCardColorDescriptionSignal ShowCardColorDescriptionSignal { private get; set; }

		public void HandleButtonPress()
		{
			ShowCardColorDescriptionSignal.Dispatch(Color);
		}
	}
}
