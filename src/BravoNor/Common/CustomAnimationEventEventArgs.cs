/*
 * Wraps a Unity AnimationEvent in EventArgs so it can be passed through standard .NET event
 * handlers. The event is fixed at construction.
 */
using System;
using UnityEngine;
using BravoNor.Application;

namespace BravoNor.Common
{
	public class CustomAnimationEventEventArgs : EventArgs
	{
		public CustomAnimationEventEventArgs(AnimationEvent animationEvent)
		{
			AnimationEvent = animationEvent;
		}

		public AnimationEvent AnimationEvent { get; private set; }
	}
}
