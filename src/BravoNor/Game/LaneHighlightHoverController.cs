/*
 * Tracks whether the pointer is over a lane's back and front spot highlights while either spot is
 * observed. Each Start call sets its spot's flag and makes sure one coroutine, run on View, checks
 * the pointer every frame. Each Stop call clears its flag and that spot's hover state. The
 * coroutine stops only when neither flag is left. View and ViewElementProvider must be set before
 * any Start call.
 */
using System.Collections;
using UnityEngine;

namespace BravoNor.Game
{
	/// <summary>
	/// While observing, follows the pointer each frame and tells the lane's hover state when it
	/// enters or leaves the back and front spot highlights.
	/// </summary>
	public class LaneHighlightHoverController
	{
		public LaneViewComponent View;

		public LaneViewElementProvider ViewElementProvider;

		private bool IsObservingBackSpot;
		private bool IsObservingFrontSpot;
		private Coroutine Observing;

		public void StartObservingBackSpot()
		{
			IsObservingBackSpot = true;
			StartUpdating();
		}

		public void StartObservingFrontSpot()
		{
			IsObservingFrontSpot = true;
			StartUpdating();
		}

		public void StopObservingBackSpot()
		{
			IsObservingBackSpot = false;
			View.HoverState.SetOverBackSpot(false);
			StopUpdatingIfIdle();
		}

		public void StopObservingFrontSpot()
		{
			IsObservingFrontSpot = false;
			View.HoverState.SetOverFrontSpot(false);
			StopUpdatingIfIdle();
		}

		private void StartUpdating()
		{
			// Starting the second spot while the first is observed reuses the running coroutine
			// rather than adding another.
			if (Observing == null)
			{
				Observing = View.StartCoroutine(FollowPointer());
			}
		}

		private void StopUpdatingIfIdle()
		{
			if (Observing != null && !IsObservingBackSpot && !IsObservingFrontSpot)
			{
				View.StopCoroutine(Observing);
				Observing = null;
			}
		}

		private IEnumerator FollowPointer()
		{
			while (true)
			{
				CheckPointer();
				yield return null;
			}
		}

		private void CheckPointer()
		{
			Camera camera = Camera.main;
			// Without a main camera the raw screen position is tested as is. Overlaps reads only x
			// and y of the point.
			Vector3 pointer = camera != null ? camera.ScreenToWorldPoint(Input.mousePosition) : Input.mousePosition;
			if (IsObservingBackSpot)
			{
				View.HoverState.SetOverBackSpot(ViewElementProvider.GetBackHighlight().Overlaps(pointer));
			}
			if (IsObservingFrontSpot)
			{
				View.HoverState.SetOverFrontSpot(ViewElementProvider.GetFrontHighlight().Overlaps(pointer));
			}
		}
	}
}
