/*
 * Starts and stops coroutines that are given as enumerators.
 */
using System.Collections;

namespace BravoNor.Engine.Utilities
{
    public interface IRoutineRunner
    {
        void StartCoroutine(IEnumerator method);
        void StopCoroutine(IEnumerator coroutine);
    }
}
