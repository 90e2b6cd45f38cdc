/*
 * Effect animation that revokes gravestone spying and finishes at once. Clearing the model flag
 * must come before the refresh, which reads it to update each card's gravestone.
 */
namespace BravoNor.Game
{
	public class GravestoneSpyRemovedAnimation : EffectAnimation
	{
		[Inject]
		public GravestoneInspectionModel GravestoneInpsectionModel { private get; set; }
		[Inject]
		public GravestoneViewStateUtility GravestoneViewUtility { private get; set; }

		public PlayerView Player;

		public override bool IsCompleted()
		{
			return true;
		}

		public override bool CanYield()
		{
			return true;
		}

		protected override void OnStarted()
		{
			GravestoneInpsectionModel.TrackGravestoneSpyWasRemoved();
			GravestoneViewUtility.UpdateGravestoneInspectionState();
			CompleteSignal.Dispatch(this);
		}
	}
}
