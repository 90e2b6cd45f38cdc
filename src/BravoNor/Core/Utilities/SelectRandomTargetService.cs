using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Core.Utilities
{
	/// <summary>
	/// Answers a target choice with one of its valid targets, drawn from the game's random numbers
	/// so a replay of the same seed picks the same one.
	/// </summary>
	public class SelectRandomTargetService : LocalSelectTargetService
	{
		[Inject]
		public MtRandom Random { private get; set; }

		public override void Process(Play play)
		{
			PoolableList<int> validTargets = TargetFinder.FindValidTargetsFromCurrentEffect();
			play.Targets.Clear();
			if (validTargets.Count > 0)
			{
				play.Targets.Add(validTargets[Random.Next(validTargets.Count)]);
			}
			Instances.Return(validTargets);
			base.Process(play);
		}
	}
}
