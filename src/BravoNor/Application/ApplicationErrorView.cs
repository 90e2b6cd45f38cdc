using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Application
{
	/// <summary>
	/// Fatal errors are shown only by logging them as errors.
	/// </summary>
	public class ApplicationErrorView : View
	{
		public ApplicationErrorView() {}

		/// <summary>
		/// Display the fatal error message in the best way possible.
		/// </summary>
		public void ShowFatalError(string message)
		{
			Debug.LogError(message);
		}
	}
}
