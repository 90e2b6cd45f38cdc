/*
 * Serializable header data for the deck selector: hero and class sprites, the hero name, event
 * match and multiplier fields, and lock, desaturation and hidden flags.
 */
using UnityEngine;
using System;

namespace BravoNor.UI
{
    [Serializable]
    public struct FancyDeckSelectorHeaderData
    {
        // Heroes
        public Sprite HeroSprite;
        public Sprite FirstClassSprite;
        public Sprite SecondClassSprite;
 
        public string HeroName;

        // Scheduled Events
        public int NumEventMatches;
        /// <summary>
        /// Together with the match count and the availability flag, matches the three fields of
        /// ScheduledEventsBoostMultiplierData.
        /// </summary>
        public float EventMultiplier;
        public bool MultiplierIsAvailable;

        public bool IsLocked;
        public bool IsDesaturated;
        public bool Hidden;
    }
}
