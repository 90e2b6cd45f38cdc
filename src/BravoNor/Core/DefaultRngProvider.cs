/*
 * Seeds from a fresh System.Random, giving a value from 0 to Int32.MaxValue minus one.
 */
using System;
using BravoNor.Engine;

namespace BravoNor.Core
{
    public class DefaultRngProvider : RngProvider
    {
        public UInt64 GetSeed()
        {
            return Convert.ToUInt64(new Random().Next(Int32.MaxValue));
        }
    }
}
