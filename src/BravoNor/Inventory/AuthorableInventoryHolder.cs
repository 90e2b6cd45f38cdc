using System;
using System.Collections.Generic;
using UnityEngine;
using BravoNor.Engine.Data;
using strange.extensions.mediation.impl;
using BravoNor.Application;

namespace BravoNor.Inventory
{
	/// <summary>
	/// application is very particular as to what may add, modify, and subtract from the local player's inventory.
	/// That, however, make it impossible for QA to simulate any arbitrary inventory in the production app.
	/// What this class does IS stand in for PlayerManager to will give the app a user with a configurable inventory.
	/// </summary>
	public class AuthorableInventoryHolder : View
	{
		/// <summary>
		/// Null until Start runs; built only from inspector values.
		/// </summary>
		private PlayerInventory Inventory;

		[Serializable]
		public struct CardEntry
		{
			public int CardId;
			public int NumberOwned;
		}

		[Inject]
		public AuthorableInventoryProxy Filler { private get; set; }

		public int SparkBalance;

		public List<CardEntry> CardInventory;

		/// <summary>
		/// Always reports an inventory, even before Start has built one.
		/// </summary>
		public bool HasLocalPlayerInventory()
		{
			return true;
		}

		public PlayerInventory GetLocalPlayerInventory()
		{
			return Inventory;
		}

		/// <summary>
		/// Writes, clears and dirty marks are ignored, so only inspector values ever change the
		/// inventory.
		/// </summary>
		public void SetLocalPlayerInventory(PlayerInventory inventory)
		{
			Debug.LogWarning("SetLocalPlayerInventory called, and being ignored!");
		}

		public void ClearLocalPlayerInventory()
		{
			Debug.LogWarning("ClearLocalPlayerInventory called, and being ignored!");
		}

		public bool IsDirty()
		{
			return false;
		}

		public void MarkDirty(bool dirty)
		{
			Debug.LogWarning("MarkDirty called, and being ignored!");
		}

		/// <summary>
		/// Registers with the proxy first, so proxy calls reach this holder, then builds the
		/// inventory.
		/// </summary>
		protected override void Start()
		{
			Filler.Holder = this;
			UpdateInventoryFromInspectorValues();
		}

		protected override void OnDestroy()
		{
			// Unregisters on destroy; later proxy calls then fail until another holder starts.
			Filler.Holder = null;
		}

		[ContextMenu("Update Inventory From Inspector Values")]
		private void UpdateInventoryFromInspectorValues()
		{
			// Rebuilt from scratch, so inspector entries replace earlier values. With duplicate
			// CardIds the last entry wins.
			Inventory = new PlayerInventory();
			Inventory.Sparks = SparkBalance;
			foreach (CardEntry entry in CardInventory)
			{
				Inventory.Cards[entry.CardId] = entry.NumberOwned;
			}
		}
	}
}
