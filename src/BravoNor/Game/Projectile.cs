using BravoNor.Common;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
	/// <summary>
	/// Flies from its source to its target in the given time, then sends CompleteSignal and hands
	/// itself to the destroyer it was fired with.
	/// </summary>
	public class Projectile : MonoBehaviour
	{
		public readonly Signal CompleteSignal = new Signal();

		private Vector3 Source;
		private Vector3 Target;
		private float FlyingTime;
		private float Elapsed;
		private bool IsFlying;
		private ObjectLifecycleManager Destroyer;

		public void Fire(Vector3 source, Vector3 target, float flyingTime, ObjectLifecycleManager destroyer)
		{
			Source = source;
			Target = target;
			FlyingTime = flyingTime;
			Destroyer = destroyer;
			Elapsed = 0f;
			transform.position = source;
			IsFlying = true;
			if (FlyingTime <= 0f)
			{
				Land();
			}
		}

		private void Update()
		{
			if (!IsFlying)
			{
				return;
			}
			Elapsed += Time.deltaTime;
			transform.position = Vector3.Lerp(Source, Target, Mathf.Clamp01(Elapsed / FlyingTime));
			if (Elapsed >= FlyingTime)
			{
				Land();
			}
		}

		private void Land()
		{
			IsFlying = false;
			transform.position = Target;
			CompleteSignal.Dispatch();
			Destroyer.Destroy(gameObject);
		}
	}
}
