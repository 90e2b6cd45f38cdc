/*
 * Settings for one plain message box; the button shows by default and the background stays off
 * unless set.
 */
using System;

namespace BravoNor.Common
{
	public class GenericMessageBoxParameters
	{
		public bool ShowBackground;
		public bool ShowButton = true;
		public string MessageText;
		public string ButtonText;
		public string AutomationId;
		public Action OnButtonTapped;
	}
}
