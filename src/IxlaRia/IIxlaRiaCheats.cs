/*
 * Cheat contract with one entry point, Setup, taking no arguments.
 */
using UnityEngine;

namespace IxlaRia
{
    public interface IIxlaRiaCheats
    {
        void Setup();
    }
}
