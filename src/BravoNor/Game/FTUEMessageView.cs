/*
 * Message view contract. Text, type, narrator, position and tap-to-continue visibility are set
 * from outside. It can show now or after a delay, hide, or cancel a pending delay, and it reports
 * whether it is hidden. It also carries a telemetry event, builds a card tween from a tween
 * factory and exposes a completion Signal.
 */
using BravoNor.Core.Data;
using BravoNor.CopernicusEvents;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
	public interface FTUEMessageView : ViewObject
	{
		CopernicusFunnelEventsVersionThree TelemetryEvent { get; set; }

		void SetText(string text);

		void Show();

		void Show(float delay);

		void Hide();

		void CancelDelay();

		void SetType(MessageViewType type);

		void SetPosition(float x, float y);

		void SetTapToContinueIsVisible(bool isVisible);

		void SetNarrator(MessageNarrator narrator);

		LTDescr CreateCardTween(GameObject card, TweenFactory tweenFactory);

		Signal GetCompleteSignal();

		bool IsHidden();
	}
}
