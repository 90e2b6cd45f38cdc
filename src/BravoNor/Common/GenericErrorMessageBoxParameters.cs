/*
 * Settings for one error message box, including a callback run when it is dismissed.
 */
using System;

namespace BravoNor.Common
{
	public class GenericErrorMessageBoxParameters
	{
		public string MessageText;
		public bool MessageAlreadyLocalized;
		public string AutomationId;

		public Action OnDialogDismissed;

		/// <summary>
		/// Null or empty AutomationId gives "GenericErrorMessageBox", while "Retry" gives
		/// "GenericErrorMessageBox_Retry".
		/// </summary>
		public string GetAutomationId()
		{
			return string.IsNullOrEmpty(AutomationId)?"GenericErrorMessageBox":"GenericErrorMessageBox_"+AutomationId;
		}
	}
}
