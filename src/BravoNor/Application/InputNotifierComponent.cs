using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using BravoNor.Common;
using BravoNor.Utilities;

namespace BravoNor.Application
{
	public class InputNotifierState
	{
		public bool AllowTouchDetection = true;
	}

	public class InputNotifierComponent : View, InputNotifier
	{
		[Inject]
		public InputNotifierState InputNotifierState { private get; set; }

		[Inject]
		public DebugMenuModel DebugMenuModel { private get; set; }

		readonly Signal InputStartSignal = new Signal();

		readonly List<RectTransform> Exclusions = new List<RectTransform>();

		public void AddInputStartHandler(Action handler)
		{
			InputStartSignal.AddListener(handler);
		}

		public void RemoveInputStartHandler(Action handler)
		{
			InputStartSignal.RemoveListener(handler);
		}

		public void Update()
		{
			CheckForInputStart();
		}

		void CheckForInputStart()
		{
			if (InputNotifierState == null || !InputNotifierState.AllowTouchDetection)
			{
				return;
			}

			if (DebugMenuModel.DebugMenuOpen)
			{
				return;
			}

			// Check to see if the user has touched (This will also send notifications on platforms with touch)
#if !UNITY_TVOS
			for (int i = 0; i < Input.touchCount; ++i)
			{
				Touch touch = Input.touches[i];
				if (touch.phase == TouchPhase.Began && !IsInExclusionZone(touch.position))
				{
					SendInputStartNotification();
					break;
				}
			}
#endif

			// Check to see if the user has clicked (This will also send notifications on platforms with a mouse)
			if (Input.GetMouseButtonDown(0) && !IsInExclusionZone(Input.mousePosition))
			{
				SendInputStartNotification();
			}
		}

		public void SendInputStartNotification()
		{
			InputStartSignal.Dispatch();
		}

		public void AddExclusionZone(RectTransform rectTransform)
		{
			if (Exclusions.Contains(rectTransform))
			{
				return;
			}

			Exclusions.Add(rectTransform);
		}

		public void RemoveExclusionZone(RectTransform rectTransform)
		{
			Exclusions.Remove(rectTransform);
		}

		private bool IsInExclusionZone(Vector2 point)
		{
			foreach (RectTransform exclusion in Exclusions)
			{
				Vector3[] worldCorners = new Vector3[4];
				exclusion.GetWorldCorners(worldCorners);

				Vector3 screenMin = Camera.main.WorldToScreenPoint(worldCorners[0]);
				Vector3 screenMax = Camera.main.WorldToScreenPoint(worldCorners[2]);
				Rect exclusionRect = new Rect(screenMin, screenMax - screenMin);

				if (exclusionRect.Contains(point))
				{
					return true;
				}
			}

			return false;
		}
	}
}
