/*
 * Action run with the world position at which something was released.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public interface VectorExecutable 
    {
        void Execute(Vector3 releasePosition);
    }
}
