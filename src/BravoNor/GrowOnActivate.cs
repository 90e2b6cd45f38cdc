/*
 * On each activation, takes the current local position and scale as targets, snaps to
 * InitialPosition and InitialSize, and tweens back to the targets over Time seconds.
 */
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor
{
	public class GrowOnActivate : MonoBehaviour
	{
		public Vector3 InitialSize;
		public Vector3 InitialPosition;
		public float Time = 1;

		void OnEnable()
		{
			// The targets must be read before the snap below overwrites them.
			Vector3 moveToVec = gameObject.transform.localPosition;
			Vector3 scaleToVec = gameObject.transform.localScale;
			gameObject.transform.localPosition = InitialPosition;
			gameObject.transform.localScale = InitialSize;
			TweenFactory.GetInstance().MoveLocal(gameObject, moveToVec, Time);
			TweenFactory.GetInstance().Scale(gameObject, scaleToVec, Time);
		}
	}
}
