/*
 * Lets code that is not a MonoBehaviour run coroutines: PostConstruct attaches an empty
 * RoutineRunnerBehaviour to the injected context view, and start and stop calls are delegated to
 * it. Injection must complete PostConstruct before any coroutine call, because mb is null until
 * then.
 */
using System.Collections;
using IRoutineRunner = BravoNor.Engine.Utilities.IRoutineRunner;
using strange.extensions.context.api;
using UnityEngine;

namespace IxlaRia
{
    public class CoroutineRunner : IRoutineRunner
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        private RoutineRunnerBehaviour mb;

        [PostConstruct]
        public void PostConstruct()
        {
            mb = contextView.AddComponent<RoutineRunnerBehaviour>();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return mb.StartCoroutine(routine);
        }

        /// <summary>
        /// The explicit interface version discards the returned Coroutine to fit the interface's
        /// void signature.
        /// </summary>
        void IRoutineRunner.StartCoroutine(IEnumerator routine)
        {
            StartCoroutine(routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            mb.StopCoroutine(routine);
        }
    }

    public class RoutineRunnerBehaviour : MonoBehaviour
    {
    }
}
