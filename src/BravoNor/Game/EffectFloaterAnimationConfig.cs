/*
 * Serializable floater motion settings: offset from the card, vertical speed, and the time before
 * fading out.
 */
using System;
using UnityEngine;

namespace BravoNor.Game
{
	[Serializable]
	public struct EffectFloaterAnimationConfig
	{
		public Vector3 OffsetFromCard;

		public float SpeedY;

		public float TimeBeforeFadingOut;
	}
}
