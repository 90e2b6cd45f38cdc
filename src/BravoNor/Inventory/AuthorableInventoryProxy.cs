using UnityEngine;
using BravoNor.Application;
using BravoNor.Engine.Data;

namespace BravoNor.Inventory
{
	/// <summary>
	/// This "proxy" module serves as a kind of middleman that forwards all inventory calls
	/// to the authorable inventory holder currently present in the scene.
	/// </summary>
	public class AuthorableInventoryProxy : PlayerInventoryHolder
	{
		/// <summary>
		/// Set by an AuthorableInventoryHolder on Start and cleared on its destroy; every call
		/// below throws if no holder is in the scene.
		/// </summary>
		public AuthorableInventoryHolder Holder;

		/// <summary>
		/// Every member forwards to Holder without a null check.
		/// </summary>
		public AuthorableInventoryProxy() {}

		public bool HasLocalPlayerInventory()
		{
			return Holder.HasLocalPlayerInventory();
		}

		public PlayerInventory GetLocalPlayerInventory()
		{
			return Holder.GetLocalPlayerInventory();
		}

		public void SetLocalPlayerInventory(PlayerInventory inventory)
		{
			Holder.SetLocalPlayerInventory(inventory);
		}

		public void ClearLocalPlayerInventory()
		{
			Holder.ClearLocalPlayerInventory();
		}

		public bool IsDirty()
		{
			return Holder.IsDirty();
		}

		public void MarkDirty(bool dirty)
		{
			Holder.MarkDirty(dirty);
		}
	}
}
