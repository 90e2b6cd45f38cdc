using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
	/// <summary>
	/// The freeze prefab on a slowed card: its timings and tint are set on the prefab; showing or
	/// hiding it completes at once where no animator plays it.
	/// </summary>
	public class SlowViewComponent : View, SlowView
	{
		public float FreezeAnimationTime = 0.5f;
		public float UnfreezeAnimationTime = 0.5f;
		public Color FreezeColor = new Color(0.5f, 0.8f, 1f, 1f);
		public float FreezeSaturation = 1f;

		private readonly Signal CompleteSignal = new Signal();

		public void Show()
		{
			gameObject.SetActive(true);
			CompleteSignal.Dispatch();
		}

		public void Hide()
		{
			CompleteSignal.Dispatch();
		}

		public Signal GetCompleteSignal()
		{
			return CompleteSignal;
		}

		public float GetFreezeAnimationTime()
		{
			return FreezeAnimationTime;
		}

		public float GetUnfreezeAnimationTime()
		{
			return UnfreezeAnimationTime;
		}

		public Color GetFreezeColor()
		{
			return FreezeColor;
		}

		public float GetFreezeSaturation()
		{
			return FreezeSaturation;
		}

		public GameObject GetGameObject()
		{
			return gameObject;
		}

		public bool Overlaps(Vector2 point)
		{
			return false;
		}
	}
}
