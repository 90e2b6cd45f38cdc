using UnityEngine;

namespace BravoNor.Application
{
	/// <summary>
	/// Opens the customer-support help pages. The help-desk service is not part of this build, so a
	/// request is logged and counted and nothing opens.
	/// </summary>
	public class TeslaManager
	{
		public int HelpRequests { get; private set; }

		public void OpenHelp()
		{
			HelpRequests++;
			Debug.Log("[TeslaManager] Help requested; no help-desk service is available.");
		}
	}
}
