/*
 * Holds the current persona conflict and settles it. ReportConflict stores the resolver in a
 * static field and, in debug builds with a cheat manager, rebuilds a cheat group with one command
 * per conflicting ID. It then calls HandleConflict, which starts the reconciliation flow unless
 * the config flag blocks the screen. ResolveConflict accepts only an ID from the current conflict
 * list; it passes that ID to the resolver, clears the stored resolver, and dispatches
 * IdentityChangedSignal when the persona changes. Because the field is static, the stored conflict
 * is shared by all instances.
 */
using System.Text;
using Carrot;
using UnityEngine;

namespace IxlaRia
{
	public class NimbleIdentityConflictManager : IdentityConflictManager, IdentityConflictResolver
	{
		[Inject] public IdentityReconciliationController IdentityReconciliationController { private get; set; }

		[Inject] public IxlaRiaUser IxlaRiaUser { private get; set; }
		[Inject] public IdentityChangedSignal IdentityChangedSignal { private get; set; }
		[Inject] public IIxlaRiaConfig IxlaRiaConfig { private get; set; }

		private static PersonaConflictResolver currentConflictResolver;

		public string[] GetConflictingIds ()
		{
			return HasConflict () ? currentConflictResolver.GetConflictedPersonaIds () : new string[0];
		}

		public void ReportConflict (PersonaConflictResolver resolver)
		{
			currentConflictResolver = resolver;

			string[] conflictedIDs = resolver.GetConflictedPersonaIds ();

			StringBuilder sb = new StringBuilder ("Persona conflict needs resolving for the following personaIds:");

			if (Debug.isDebugBuild)
			{
				if (CarrotCheatManager.Exists)
				{
					// Clears earlier cheat commands so that a new report does not pile onto the
					// old ones.
					CarrotCheatManager.Instance.RemoveAll ("ConflictManager");
				}
			}

			// Null outside debug builds or when no cheat manager exists; the loop below uses it
			// only under those same two conditions.
			CheatCommandGroup rootGroup = (Debug.isDebugBuild && CarrotCheatManager.Exists) ? CarrotCheatManager.Instance.OpenPath ("ConflictManager", "Identity") : null;

			foreach (string id in conflictedIDs)
			{
				sb.Append ("\n ").Append (id);

				if (Debug.isDebugBuild)
				{
					if (CarrotCheatManager.Exists)
					{
						rootGroup.Add (CheatCommand<string>.Create ("Persona ID: " + id, (string personaId) =>
						{
							ResolveConflict (personaId);
						}, id));
					}
					
				}
			}

			HandleConflict ();
		}

		public void HandleConflict ()
		{
			// Returns early when no conflict has been reported or when the prevent-screen flag
			// written by IdentitySetReconciliationScreenAllowedCommand is set.
			if (currentConflictResolver == null
			    || IxlaRiaConfig.GetBool(GeneralConfigKey.PreventIdentityReconciliationScreenFromShowing)
			    )
			{
				return;
			}

			string[] conflictedIds = currentConflictResolver.GetConflictedPersonaIds ();
			if (conflictedIds != null && conflictedIds.Length > 0)
			{
				IdentityReconciliationController.InitiateIdentityReconciliationFlow (conflictedIds);
			}
		}

		/// <summary>
		/// A conflict counts only with a resolver not marked invalid and at least two IDs.
		/// HandleConflict does not use this check and starts the flow for any non-empty list.
		/// </summary>
		public bool HasConflict ()
		{
			return
				(currentConflictResolver != null)
				&& (!currentConflictResolver.IsInvalid)
				&& (currentConflictResolver.GetConflictedPersonaIds () != null)
				&& (currentConflictResolver.GetConflictedPersonaIds ().Length > 1);
		}

		/// <summary>
		/// Example: conflict [A, B] with user A. ResolveConflict("B") resolves, clears the resolver
		/// and dispatches IdentityChangedSignal. ResolveConflict("A") resolves without the signal.
		/// "C", null or empty return CONFLICT_NOT_RESOLVED.
		/// </summary>
		public EConflictResolution ResolveConflict (string identityToUse)
		{
			if (string.IsNullOrEmpty (identityToUse))
			{
				return EConflictResolution.CONFLICT_NOT_RESOLVED;
			}

			if (!HasConflict ())
			{
				return EConflictResolution.CONFLICT_NOT_RESOLVED;
			}

			string[] idsToUse = GetConflictingIds ();
			foreach (string id in idsToUse)
			{
				if (identityToUse == id)
				{
					// The persona is read before the resolver call so that the comparison below
					// sees the pre-resolution value.
					string oldPersona = IxlaRiaUser.PersonaID;
					currentConflictResolver.ResolveConflict (identityToUse);
					currentConflictResolver = null;
					
					if (oldPersona != identityToUse)
					{
						IdentityChangedSignal.Dispatch();
					}
					
					return EConflictResolution.CONFLICT_RESOLVED;
				}
			}

			return EConflictResolution.CONFLICT_NOT_RESOLVED;
		}
	}
}
