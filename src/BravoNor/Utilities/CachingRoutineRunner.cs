/*
 * Starts and stops coroutines under string keys, so a routine is stopped by its key.
 */
using System.Collections;

namespace BravoNor.Utilities
{
    public interface CachingRoutineRunner
    {
        void StartCoroutine( string key, IEnumerator method );
        void StopCoroutine( string key );
    }
}
