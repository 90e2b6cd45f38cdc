/*
 * Coroutine start and stop contract shaped like MonoBehaviour's IEnumerator overloads.
 */
using System.Collections;
using UnityEngine;

namespace IxlaRia
{
    public interface IRoutineRunner
    {
        Coroutine StartCoroutine(IEnumerator method);
        void StopCoroutine(IEnumerator routine);
    }
}
