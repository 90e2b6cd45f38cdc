/*
 * Inspector-tunable timings, curves and shake settings for the mulligan card drop animation.
 * Serializable lets Unity save them inside the component that holds them.
 */
using System;
using UnityEngine;

namespace BravoNor.Game
{
	[Serializable]
	public class MulliganDropAnimationProperties
	{
		public float WaitAfterDoneButtonPress = 1.5f;
		public float TotalCardDropTime = 1;
		public float DelayBetweenCards = 0.2f;

		public float ScaleTime = 0.5f;
		public LeanTweenType ScaleCurve = LeanTweenType.linear;

		public float MoveTime = 0.5f;
		public LeanTweenType MoveCurve = LeanTweenType.easeInCubic;
        
		public float ShakeTime = 0.1f;
		public float ShakeAngle = 10;
		public int ShakeCount = 2;
	}
}
