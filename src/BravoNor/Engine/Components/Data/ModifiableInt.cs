/*
 * An integer made of a base value and a list of pooled IntModifier objects that this instance
 * owns. Modifiers enter through AddModifier. They leave through RemoveModifier, RemoveModifiers,
 * ReturnModifiersToPool or a deep copy, and each of these hands the removed objects back to the
 * InstanceManager. FindExpiredModifiers only gathers matches into a pooled list. Callers pass that
 * list to RemoveModifiers and then return the list itself. No method here combines the base and
 * the modifiers into a result.
 */
using System.Collections.Generic;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Utilities;
using BravoNor.Engine;

namespace BravoNor.Engine.Components.Data
{
	public class ModifiableInt : DeepCopyable
	{
		public readonly List<IntModifier> Modifiers = new List<IntModifier>();
		public int BaseValue = 0;

		/// <summary>
		/// Returns each modifier to the pool before clearing the list. After this call the list is
		/// empty, and none of its former objects should be used.
		/// </summary>
		public virtual void ReturnModifiersToPool(InstanceManager instanceManager)
		{
			for (int i = 0; i < Modifiers.Count; i++)
			{
				instanceManager.Return(Modifiers[i]);
			}
			Modifiers.Clear();
		}

		public virtual void AddModifier(IntModifier modifier)
		{
			Modifiers.Add(modifier);
		}

		/// <summary>
		/// Each modifier is removed and then returned to the pool. The argument must be a separate
		/// list, such as the one from FindExpiredModifiers, because changing Modifiers during
		/// enumeration would throw.
		/// </summary>
		public void RemoveModifiers(IEnumerable<IntModifier> modifiersToRemove, InstanceManager instances)
		{
			foreach (IntModifier modifier in modifiersToRemove)
			{
				RemoveModifier(modifier, instances);
			}
		}

		public void RemoveModifier(IntModifier modifier, InstanceManager instances)
		{
			Modifiers.Remove(modifier);
			instances.Return(modifier);
		}

		/// <summary>
		/// Only collects and never removes, so the foreach over Modifiers stays valid. The caller
		/// owns the acquired list and must return it.
		/// </summary>
		public PoolableList<IntModifier> FindExpiredModifiers(IntModifierMatcher matcher,InstanceManager instances)
		{
			PoolableList<IntModifier> expiredModifiers = instances.Acquire<PoolableList<IntModifier>>();
			foreach (IntModifier modifier in Modifiers)
			{
				if (matcher.Matches(modifier))
				{
					expiredModifiers.Add(modifier);
				}
			}
			return expiredModifiers;
		}

		/// <summary>
		/// Overwrites every modifier's ActivationTime with Immediate, whatever it was set to
		/// before.
		/// </summary>
		public void ActivateAllModifiers()
		{
			for (int i = 0; i < Modifiers.Count; i++)
			{
				Modifiers[i].ActivationTime = ActivationTime.Immediate;
			}
		}


		/// <summary>
		/// Returns this instance's old modifiers to the pool before cloning, so they are not left
		/// behind. Copying an instance onto itself leaves the list empty, because the list is
		/// cleared before the copy loop runs.
		/// </summary>
		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			ModifiableInt modifiableSource = (ModifiableInt)source;
			BaseValue = modifiableSource.BaseValue;
			ReturnModifiersToPool(instanceManager);
			CopyModifiers(modifiableSource, instanceManager);
		}

		private void CopyModifiers(ModifiableInt source, InstanceManager instances)
		{
			for(int i=0; i<source.Modifiers.Count; i++)
			{
				CopyModifier(source.Modifiers[i], instances);
			}
		}

		/// <summary>
		/// Each clone is a newly acquired IntModifier, so the source and the copy never share
		/// modifier objects.
		/// </summary>
		private void CopyModifier(IntModifier modifier, InstanceManager instances)
		{
			IntModifier newModifier = instances.Acquire<IntModifier>();
			newModifier.DeepCopyFrom(modifier, instances);
			Modifiers.Add(newModifier);
		}
	}
}
