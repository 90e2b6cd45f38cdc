/*
 * Serializable holder for a single hero id string.
 */
using System;

namespace BravoNor.Game
{
    [Serializable]
    public class HeroEntry
    {
        public string HeroId;
    }
}
