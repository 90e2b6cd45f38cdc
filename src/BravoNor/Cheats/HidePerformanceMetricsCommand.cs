/*
 * Finds the object that Unity's Instantiate names after the "PerformanceMetrics" prefab and
 * destroys it through the lifecycle manager. If no such object exists, nothing happens.
 */
using BravoNor.Application;
using UnityEngine;

namespace BravoNor.Cheats
{
	public class HidePerformanceMetricsCommand : HeroesCommand
	{
		[Inject] public ObjectLifecycleManager ObjectLifeManager { private get; set; }

		public override void Execute()
		{
			GameObject performanceObject = GameObject.Find("PerformanceMetrics(Clone)");

			if (performanceObject != null)
			{
				ObjectLifeManager.Destroy(performanceObject);
			}
		}
	}
}
