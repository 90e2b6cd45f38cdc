using System;

namespace BravoNor.Engine
{
    /// <summary>
    /// Gives the seed a game's random numbers start from.
    /// </summary>
    public interface RngProvider
    {
        UInt64 GetSeed();
    }
}
