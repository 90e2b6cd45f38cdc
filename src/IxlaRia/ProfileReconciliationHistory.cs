/*
 * In-memory record of past reconciliation choices: each selection holds the offered persona IDs
 * and the one picked. The constructor copies the list, so later changes to the caller's list do
 * not alter the record.
 */
using System.Collections.Generic;

namespace IxlaRia
{
	public class ProfileReconciliationSelection
	{
		public List<string> IdentitiesToPickFrom;
		public string IdentityPicked;

		public ProfileReconciliationSelection (List<string> personasList, string persona)
		{
			IdentitiesToPickFrom = new List<string> (personasList);
			IdentityPicked = persona;
		}
	}

	public class ProfileReconciliationHistory
	{
		public List<ProfileReconciliationSelection> Selections;

		/// <summary>
		/// Leaves Selections null; IdentityReconciliationController.Init assigns it.
		/// </summary>
		public ProfileReconciliationHistory()
		{
		}
	}
}
