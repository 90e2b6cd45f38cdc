/*
 * Holds immutable data for a card hover change: whether the card overlaps something, and its
 * distance to a collider's centre. Both are fixed when the object is constructed.
 */
using System;
using UnityEngine;

namespace BravoNor.Game
{
    public class CardHoverStateChangedEventArgs : EventArgs
	{
        public CardHoverStateChangedEventArgs(float distanceToColliderCenter, bool isCardOverlapping)
        {
            DistanceToColliderCenter = distanceToColliderCenter;
            IsCardOverlapping = isCardOverlapping;
        }
		
		public bool IsCardOverlapping { get; private set; }
        public float DistanceToColliderCenter { get; private set; }
	}
}
