/*
 * Adds and removes Action handlers for input start, lets callers raise that notification, and adds
 * or removes RectTransform exclusion zones.
 */
using System;
using UnityEngine;

namespace BravoNor.Application
{
	public interface InputNotifier
	{
		void AddInputStartHandler(Action handler);

		void RemoveInputStartHandler(Action handler);

		void SendInputStartNotification();

		void AddExclusionZone(RectTransform rectTransform);

		void RemoveExclusionZone(RectTransform rectTransform);
	}
}
