/*
 * Fronts one in-progress card crafting transaction for the UI. StartCraftTransaction builds it
 * from the card's buy and sell prices and the local inventory's owned count and sparks. The query,
 * buy and sell methods forward to it, and each falls back to a default when none exists.
 * CommitCurrentTransaction turns the result into a CraftCardRequest and dispatches it on the craft
 * signal. The transaction is cleared when the completion callback reports success; a failed commit
 * leaves it in place.
 */
using Channels = BravoNor.Engine.LogChannels;
using System;
using BravoNor.Engine;
using BravoNor.Inventory;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Data;

namespace BravoNor.Crafting
{
    public class CraftBroker
    {
        [Inject] public PlayerInventoryHolder PlayerInventory { private get; set; }
        [Inject] public CardDataProvider CardDataProvider { private get; set; }
        [Inject] public CraftCardSignal CraftCardSignal { private get; set; }
        [Inject] public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// Null when no transaction is open. The forwarding methods check it before use.
        /// </summary>
        private CraftTransaction Crafter;
        /// <summary>
        /// Set after a commit is dispatched. It is cleared by the completion callback,
        /// StartCraftTransaction or ResetCurrentTransaction, and while it is set further commits
        /// are ignored.
        /// </summary>
        private bool DidCommitCraft;

        public bool HasTransaction()
        {
            return Crafter != null;
        }

        public void StartCraftTransaction(int cardId)
        {
            CardData data = CardDataProvider.GetCardData(cardId);

            Engine.Data.PlayerInventory PlayerInventory = this.PlayerInventory.GetLocalPlayerInventory();
            // TryGetValue leaves ownedAmount at 0 when the card is not in the inventory, so an
            // unowned card starts with zero owned.
            PlayerInventory.Cards.TryGetValue(cardId, out int ownedAmount);
            
            // An uncommitted transaction is only warned about, then discarded by the replacement
            // below.
            if (Crafter != null && Crafter.NeedsCommit())
            {
                ChannelLogger.LogWarning(Channels.CRAFTING, "Starting a new transaction while one is already in progress!");
            }
            
            ChannelLogger.LogDebug(Channels.CRAFTING, $"Starting new transaction. Player owns {ownedAmount} of card {cardId}");
            Crafter = new CraftTransaction(cardId, ownedAmount, PlayerInventory.Sparks, data.CraftingBuy, data.CraftingSell);
            DidCommitCraft = false;
        }

        public void ClearTransaction()
        {
            // Leaves DidCommitCraft as it is, so a dispatched commit still blocks new commits
            // until its callback runs or a transaction is started.
            Crafter = null;
        }

        public bool IsNetSell()
        {
            if (!HasTransaction())
            {
                ChannelLogger.LogDebug(Channels.CRAFTING, "CraftBroker acccessed with no in flight transaction");
                return false;
            }

            return Crafter.IsNetSell();
        }

        public bool IsNetBuy()
        {
            if (!HasTransaction())
            {
                ChannelLogger.LogDebug(Channels.CRAFTING, "CraftBroker acccessed with no in flight transaction");
                return false;
            }

            return Crafter.IsNetBuy();
        }

        public int PostTransactionQuantityOwned()
        {
            if (!HasTransaction())
            {
                ChannelLogger.LogDebug(Channels.CRAFTING, "CraftBroker acccessed with no in flight transaction");
                return 0;
            }
            return Crafter.PostTransactionQuantityOwned();
        }

        public bool IsCraftable()
        {
            if (!HasTransaction())
            {
                ChannelLogger.LogDebug(Channels.CRAFTING, "CraftBroker acccessed with no in flight transaction");
                return false;
            }

            return Crafter.IsCraftable();
        }

        public int GetSparkBalance()
        {
            if (!HasTransaction())
            {
                ChannelLogger.LogDebug(Channels.CRAFTING, "CraftBroker acccessed with no in flight transaction");
                // Here -1 marks a missing transaction, unlike the 0 or false the other accessors
                // return.
                return -1;
            }

            return Crafter.GetSparkBalance();
        }

        public int GetBuyPrice()
        {
            if (Crafter == null)
            {
                ChannelLogger.LogDebug(Channels.CRAFTING, "CraftBroker acccessed with no in flight transaction");
                return 0;
            }

            return Crafter.GetBuyPrice();
        }

        public bool CanBuy()
        {
            // CanBuy, CanSell and NeedsCommit return false without logging when no transaction
            // exists.
            return HasTransaction() ? Crafter.CanBuy() : false;
        }

        public void TryBuy()
        {
            if (!HasTransaction())
            {
                ChannelLogger.LogDebug(Channels.CRAFTING, "CraftBroker acccessed with no in flight transaction");
                return;
            }

            Crafter.TryBuy();
        }
        
        public int GetSellPrice()
        {
            if (!HasTransaction())
            {
                ChannelLogger.LogDebug(Channels.CRAFTING, "CraftBroker acccessed with no in flight transaction");
                return 0;
            }

            return Crafter.GetSellPrice();
        }

        public bool CanSell()
        {
            return HasTransaction() ? Crafter.CanSell() : false;
        }

        public void TrySell()
        {
            if (!HasTransaction())
            {
                ChannelLogger.LogDebug(Channels.CRAFTING, "CraftBroker acccessed with no in flight transaction");
                return;
            }

            Crafter.TrySell();
        }

        public bool NeedsCommit()
        {
            return HasTransaction() ? Crafter.NeedsCommit() : false;
        }

        /* Tells the crafting system to throw out the current in-progress transaction
           and restart with the current number of cards. */
        public void ResetCurrentTransaction()
        {
            if (!HasTransaction())
            {
                ChannelLogger.LogDebug(Channels.CRAFTING, "CraftBroker acccessed with no in flight transaction");
                return;
            }

            // Also clears DidCommitCraft, so a commit can be issued again after a reset even if an
            // earlier callback has not run.
            Crafter.Reset();
            DidCommitCraft = false;
        }

        public void CommitCurrentTransaction(Action<bool> onCompletionArgIsSuccess)
        {
            // Checked before the transaction check, so a pending commit is reported even when no
            // transaction is open.
            if (DidCommitCraft)
            {
                ChannelLogger.LogDebug(Channels.CRAFTING, "CommitCurrentTransaction called while a transaction is already in flight!");
                return;
            }

            if (!HasTransaction())
            {
                ChannelLogger.LogDebug(Channels.CRAFTING, "CraftBroker acccessed with no in flight transaction");
                return;
            }
            
            CraftCardDto dto = Crafter.GetResults();
            // A zero amount means no cards change, so nothing is dispatched, DidCommitCraft stays
            // false and the caller's callback is never invoked.
            if (dto.amount != 0)
            {
                CraftCardRequest request = new CraftCardRequest()
                {
                    Dto = dto,

                    //If this results in the card being reverted, it is the caller's (in this case, this class's) responsibility
                    //to reset it the state of the current transaction.
                    OnCompletionArgIsSuccess = (bool success) =>
                    {
                        // Cleared before the caller's callback runs, so that callback can start
                        // another commit.
                        DidCommitCraft = false;
                        if (success) 
                        { 
                            Crafter = null; 
                        }
                        // A null caller callback is allowed and simply skipped.
                        if (onCompletionArgIsSuccess != null)
                        {
                            onCompletionArgIsSuccess(success);
                        }
                    },
                };
                CraftCardSignal.Dispatch(request);
                DidCommitCraft = true;
            }
        }

        public int GetCardId()
        {
            if (Crafter == null)
            {
                ChannelLogger.LogDebug(Channels.CRAFTING, "CraftBroker acccessed with no in flight transaction");
                // 0 is returned as the card id when no transaction exists.
                return 0;
            }
            return Crafter.GetCardId();
        }
    }
}
