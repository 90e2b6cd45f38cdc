/*
 * Wraps Animator trigger and bool calls so that a null animator is ignored. The string overloads
 * turn names into ids with Animator.StringToHash, then forward to the int overloads that do the
 * real work. Each result is cached in a static dictionary, so a given name is hashed only once.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BravoNor.Utilities
{
	public static class AnimationUtils
	{
		/// <summary>
		/// These name-to-hash caches are shared by every caller. Only Add is ever called on them,
		/// so they grow with each new name and are never emptied.
		/// </summary>
		private static readonly IDictionary<string, int> KnownPropertyNameToIdMap =
			new Dictionary<string, int>();
		private static readonly IDictionary<string, int> KnownTriggerNameToIdMap =
			new Dictionary<string, int>();

		public static void SafeResetTrigger(Animator animator, string triggerName)
		{
			int triggerId = GetTriggerId(triggerName);
			SafeResetTrigger(animator, triggerId);
		}

		public static void SafeResetTrigger(Animator animator, int triggerId)
		{
			// Unity's == treats a destroyed animator as null too, so both cases become a no-op
			// instead of throwing.
			if(animator == null)
			{
				return;
			}

			animator.ResetTrigger(triggerId);
		}

		public static void SafeSetTrigger(Animator animator, string triggerName)
		{
			int triggerId = GetTriggerId(triggerName);
			SafeSetTrigger(animator, triggerId);
		}

		public static void SafeSetTrigger(Animator animator, int triggerId)
		{
			if(animator == null)
			{
				return;
			}

			animator.SetTrigger(triggerId);
		}

		public static void SafeSetBool(Animator animator, string propertyName, bool value)
		{
			int propertyId = GetPropertyId(propertyName);
			SafeSetBool(animator, propertyId, value);
		}

		public static void SafeSetBool(Animator animator, int propertyId, bool value)
		{
			if(animator == null)
			{
				return;
			}

			animator.SetBool(propertyId, value);
		}

		private static int GetPropertyId(string propertyName)
		{
			// On a miss the name is hashed and stored, and later calls with the same name return
			// the stored id. A null name throws from the dictionary lookup.
			if(KnownPropertyNameToIdMap.ContainsKey(propertyName))
			{
				return KnownPropertyNameToIdMap[propertyName];
			}

			int propertyId = Animator.StringToHash(propertyName);
			KnownPropertyNameToIdMap.Add(propertyName, propertyId);
			return propertyId;
		}

		private static int GetTriggerId(string triggerName)
		{
			if(KnownTriggerNameToIdMap.ContainsKey(triggerName))
			{
				return KnownTriggerNameToIdMap[triggerName];
			}

			int triggerId = Animator.StringToHash(triggerName);
			KnownTriggerNameToIdMap.Add(triggerName, triggerId);
			return triggerId;
		}
	}
}
