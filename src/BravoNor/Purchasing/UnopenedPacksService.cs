/*
 * Tracks unopened booster packs held in two places: the persisted local data store and the local
 * player inventory. Queries merge both lists, with inventory packs first. Marking packs opened
 * drains each source in turn. It fires PackOpenedSignal once per pack, empties the list, then
 * persists the change and raises count-changed signals. The static helper sums card quantities
 * across packs.
 */
using System.Collections.Generic;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using BravoNor.LocalDataStore;
using BravoNor.PackOpening;

namespace BravoNor.Purchasing
{
	public class UnopenedPacksService
	{
		public UnopenedPacksService()
		{
		}

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        [Inject]
        public PackOpenedSignal PackOpenedSignal { private get; set; }

        [Inject]
        public UnopenedPackCountChangedSignal UnopenedPackCountChangedSignal { private get; set; }

        [Inject]
		public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { private get; set; }

        [Inject]
		public ClearAllUnopenedPacksOnServerSignal ClearAllUnopenedPacksOnServerSignal { private get; set; }
		
		/// <summary>
		/// True if either source holds at least one pack.
		/// </summary>
		public virtual bool HasPacksToOpen ()
		{
			var hasLocalPacks = LocalDataProvider.GetLocalData ().UnopenedBoosterPacks.Count > 0;
			var hasPlayerInventoryPacks = PlayerInventoryHolder.GetLocalPlayerInventory ().UnopenedBoosterPacks.Count > 0;

			return hasLocalPacks || hasPlayerInventoryPacks;
		}

		/// <summary>
		/// The result is a new list, so callers can modify it without touching either source.
		/// </summary>
		public virtual IList<UnopenedBoosterPack> GetPacksToOpen()
		{
			var openPacks = new List<UnopenedBoosterPack>();
			openPacks.AddRange(PlayerInventoryHolder.GetLocalPlayerInventory().UnopenedBoosterPacks);
			openPacks.AddRange(LocalDataProvider.GetLocalData().UnopenedBoosterPacks);
			return openPacks;
		}

		/// <summary>
		/// Returns only the inventory packs, leaving out those held in local data.
		/// </summary>
		public virtual IList<UnopenedBoosterPack> GetNonLocalPacksToOpen()
		{
			var openPacks = new List<UnopenedBoosterPack>();
			openPacks.AddRange(PlayerInventoryHolder.GetLocalPlayerInventory().UnopenedBoosterPacks);
			return openPacks;
		}

        /// <summary>
        /// The added packs are persisted straight away, and listeners are told that the count
        /// changed.
        /// </summary>
        public virtual void AddLocalUnopenedPacks (List<UnopenedBoosterPack> unopenedPacks)
        {
            LocalDataProvider.GetLocalData().UnopenedBoosterPacks.AddRange(unopenedPacks);
            LocalDataProvider.PersistLocalData();
            UnopenedPackCountChangedSignal.Dispatch();
        }

		/// <summary>
		/// Local packs are drained before inventory packs; each step returns early and sends no
		/// signals when its source is empty.
		/// </summary>
		public virtual void MarkAllPacksAsOpened ()
		{
			MarkLocalPacksOpened ();
            MarkPlayerInventoryPacksOpened ();
		}

		/// <summary>
		/// Only CARD contents are counted, and ids must parse as integers or int.Parse throws.
		/// Example: packs holding card "12" with quantity 1 and card "12" with quantity 2 give {12:
		/// 3}.
		/// </summary>
		public static Dictionary<int, int> ConvertUnopenedPacksToCardDictionary(IList<UnopenedBoosterPack> unopenedPacks)
		{
			Dictionary<int, int> cardIdToQuantity = new Dictionary<int, int>();
			foreach (var pack in unopenedPacks)
			{
				foreach (var content in pack.Contents)
				{
					if (content.Type != InventoryType.CARD)
						continue;
					
					var cardId = int.Parse(content.Id);
					if (cardIdToQuantity.ContainsKey(cardId))
						cardIdToQuantity[cardId] += content.Quantity;
					else
						cardIdToQuantity[cardId] = content.Quantity;
				}
			}
			return cardIdToQuantity;
		}

		/// <summary>
		/// PackOpenedSignal handlers run while this list is being enumerated; the list is cleared
		/// only after every pack has been dispatched.
		/// </summary>
		void MarkLocalPacksOpened()
		{
			if (LocalDataProvider.GetLocalData().UnopenedBoosterPacks.Count == 0)
			{
				return;
			}

			foreach (UnopenedBoosterPack unopenedBoosterPack in LocalDataProvider.GetLocalData().UnopenedBoosterPacks)
			{
				PackOpenedSignal.Dispatch(unopenedBoosterPack);
			}

			LocalDataProvider.GetLocalData().UnopenedBoosterPacks.Clear();
			LocalDataProvider.PersistLocalData();
			UnopenedPackCountChangedSignal.Dispatch();
		}

		/// <summary>
		/// Unlike local packs, inventory packs also mark the inventory dirty, announce the
		/// inventory change and ask the server to clear its copy.
		/// </summary>
		void MarkPlayerInventoryPacksOpened()
		{
			if (PlayerInventoryHolder.GetLocalPlayerInventory().UnopenedBoosterPacks.Count == 0)
			{
				return;
			}

			foreach (UnopenedBoosterPack unopenedBoosterPack in PlayerInventoryHolder.GetLocalPlayerInventory().UnopenedBoosterPacks)
			{
				PackOpenedSignal.Dispatch(unopenedBoosterPack);
			}

			PlayerInventoryHolder.GetLocalPlayerInventory ().UnopenedBoosterPacks.Clear();
			PlayerInventoryHolder.MarkDirty (true);
			PlayerInventoryModifiedSignal.Dispatch ();
			ClearAllUnopenedPacksOnServerSignal.Dispatch ();
            UnopenedPackCountChangedSignal.Dispatch();
		}
	}
}
