/*
 * Plays a sound for each of three name entry failures: an invalid name, a duplicate name and no
 * connection. Each handler wraps the view's matching sound field in a GenericSoundData instance
 * and dispatches it on the shared sound signal.
 */
namespace BravoNor.Social
{
	using BravoNor.Game;
	using strange.extensions.mediation.impl;

	public class HeroesNameEntryMediator : Mediator
	{
		[Inject] public HeroesNameEntryView View { private get; set; }
		[Inject] public GenericSoundSignal GenericSoundSignal { private get; set; }

		public override void OnRegister()
		{
			View.NameEntryView.OnInvalidNameEnteredSignal.AddListener(HandleInvalidNameEntered);
			View.NameEntryView.OnDuplicateNameEnteredSignal.AddListener(HandleDuplicateNameEntered);
			View.NameEntryView.OnNotConnectedSignal.AddListener(HandleNotConnected);
		}

		/// <summary>
		/// OnRemove detaches the same three handlers that OnRegister attaches, so any listener
		/// added there needs a matching removal here.
		/// </summary>
		public override void OnRemove()
		{
			View.NameEntryView.OnInvalidNameEnteredSignal.RemoveListener(HandleInvalidNameEntered);
			View.NameEntryView.OnDuplicateNameEnteredSignal.RemoveListener(HandleDuplicateNameEntered);
			View.NameEntryView.OnNotConnectedSignal.RemoveListener(HandleNotConnected);
		}

		private void HandleInvalidNameEntered()
		{
			GenericSoundSignal.Dispatch(BravoNor.Game.GenericSoundData.GetInstance(View.InvalidNameEnteredSoundSignal));
		}

		private void HandleDuplicateNameEntered()
		{
			GenericSoundSignal.Dispatch(BravoNor.Game.GenericSoundData.GetInstance(View.DuplicateNameEnteredSoundSignal));
		}

		private void HandleNotConnected()
		{
			GenericSoundSignal.Dispatch(BravoNor.Game.GenericSoundData.GetInstance(View.NotConnectedSoundSignal));
		}
	}
}
