/*
 * Wraps a shared name entry view. On Awake it attaches the keyboard-dismiss helper to the input
 * field, together with the field's value-change and end-edit handlers.
 */
namespace BravoNor.Social
{
	using UnityEngine;
	using UnityEngine.UI;
	using TMPro;
	using strange.extensions.mediation.impl;

	public class HeroesNameEntryView : View
	{
		public IxlaRia.NameEntryView NameEntryView;

		public string InvalidNameEnteredSoundSignal;
		public string DuplicateNameEnteredSoundSignal;
		public string NotConnectedSoundSignal;

		protected override void Awake()
		{
			base.Awake();
			UnityInputKeyboardDismissWorkaround.AddComponentToInputField(NameEntryView.NameEntryInput,
																		 NameEntryView.OnNameValueChange,
																		 NameEntryView.OnTextInputEndEdit);
		}
	}
}
