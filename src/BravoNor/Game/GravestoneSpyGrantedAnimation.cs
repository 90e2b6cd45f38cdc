/*
 * Effect animation that grants gravestone spying and completes immediately. The model flag is set
 * first because the view refresh that follows reads it to update every card's gravestone.
 */
namespace BravoNor.Game
{
	public class GravestoneSpyGrantedAnimation : EffectAnimation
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
			GravestoneInpsectionModel.TrackGravestoneSpyWasGranted();
			GravestoneViewUtility.UpdateGravestoneInspectionState();
			CompleteSignal.Dispatch(this);
		}
	}
}
