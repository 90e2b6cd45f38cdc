/*
 * Serializable tuning values for the superblock draw animation: start and end offsets from the
 * hand, scales, duration and tween curves.
 */
using System;
using UnityEngine;

namespace BravoNor.Game
{
	[Serializable]
	public class DrawSuperblockAnimationConfig
	{
		public Vector3 StartPositionOffsetFromHand;
		public Vector3 EndPositionOffsetFromHand;
		public Vector3 StartScale;
		public Vector3 EndScale;

		public float AnimationTime;

		public LeanTweenType ScaleCurve;
		public LeanTweenType MoveCurve;
	}
}
