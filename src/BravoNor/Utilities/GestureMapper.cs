/*
 * Subscribes to a gesture's state changes and forwards only the Recognized state to a signal or a
 * handler. No unsubscribe handle is returned, and mapping the same gesture twice fires twice.
 */
using System;
using TouchScript.Gestures;
using TouchScript.Hit;
using strange.extensions.signal.impl;

namespace BravoNor.Utilities
{
	public static class GestureMapper
	{
		public static void MapGestureToSignal(Gesture gesture, Signal signal)
		{
			gesture.StateChanged += (sender, args) =>
			{
				if (args.State == Gesture.GestureState.Recognized)
				{
					signal.Dispatch();
				}
			};
		}

		public static void MapGestureToHandler(Gesture gesture, Action<Gesture> handler)
		{
			gesture.StateChanged += (sender, args) =>
			{
				if (args.State == Gesture.GestureState.Recognized)
				{
					handler(gesture);
				}
			};
		}

	}
}
