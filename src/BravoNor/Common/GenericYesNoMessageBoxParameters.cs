/*
 * Settings for a yes/no box: message, button texts, callbacks, screen name and presence. Any
 * button text or name left unset keeps the default shown.
 */
using System;
using BravoNor.Social;

namespace BravoNor.Common
{
	public class GenericYesNoMessageBoxParameters
	{
		public string MessageText;
		public bool MessageTextIsAlreadyLocalized;
		public string YesButtonText = "BUTTON_TEXT_YES";
		public string NoButtonText = "BUTTON_TEXT_NO";
		public string AutomationId;
	
		public Action OnYesButtonTapped;
		public Action OnNoButtonTapped;
		public string MessageBoxName = "GenericYesNoMessageBox";

		public HeroesPresenceKey Presence;
	}
}
