/*
 * Creates the performance metrics overlay by instantiating its prefab under the scene object named
 * ApplicationRoot and passing the injected run type to the view.
 */
using strange.extensions.injector;
using UnityEngine;


namespace BravoNor.Cheats
{
	public class ShowPerformanceMetricsCommand : BravoNor.Application.HeroesCommand
	{
		[Inject]
		public ResourceInstantiator ResInstantiator { private get; set; }

		[Inject]
		public PerformanceRunType RunType { private get; set; }

		public override void Execute()
		{
			GameObject applicationRoot = GameObject.Find("ApplicationRoot");
			GameObject cheatsViewObject = ResInstantiator.InstantiatePrefabWithoutContextAdd("Prefabs/UI/Cheats/PerformanceMetrics", applicationRoot);
			CheatsPerformanceMetricsView cheatsView = cheatsViewObject.GetComponent<CheatsPerformanceMetricsView>();
			// If the prefab has no CheatsPerformanceMetricsView, the object is still created but
			// gets no run type.
			if(null != cheatsView)
			{
				cheatsView.RunType = RunType;
			}
		}
	}
}
