/*
 * Exception whose message names the hero id that had no asset.
 */
using System;

namespace BravoNor.Game
{
    public class MissingHeroDataException : Exception
    {
        public MissingHeroDataException(string heroId)
            : base("No hero asset by id: " + heroId)
        {
        }
    }
}
