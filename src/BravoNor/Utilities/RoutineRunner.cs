/*
 * Lets non-MonoBehaviour code run coroutines by adding a RoutineRunnerBehaviour to the context
 * view after injection and forwarding start and stop calls to it.
 */
using System.Collections;
using BravoNor.Engine.Utilities;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using UnityEngine;

namespace BravoNor.Utilities
{
	[Implements( typeof( IRoutineRunner ), InjectionBindingScope.CROSS_CONTEXT )]
	public class RoutineRunner : IRoutineRunner
	{
		[Inject( ContextKeys.CONTEXT_VIEW )]
		public GameObject ContextView { get; set; }

		private RoutineRunnerBehaviour Behaviour;
		
		[PostConstruct]
		public void PostConstruct()
		{
			this.Behaviour = ContextView.AddComponent<RoutineRunnerBehaviour>();
		}

		public void StartCoroutine( IEnumerator routine )
		{
			this.Behaviour.StartCoroutine( routine );
		}

		/// <summary>
		/// Unity stops the routine only if this is the same enumerator instance that was started.
		/// </summary>
		public void StopCoroutine( IEnumerator coroutine )
		{
			this.Behaviour.StopCoroutine (coroutine);
		}
	}

	public class RoutineRunnerBehaviour : MonoBehaviour {}
}
