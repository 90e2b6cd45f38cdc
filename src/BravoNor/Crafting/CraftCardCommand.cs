using BravoNor.Application;
using BravoNor.Core;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using Channels = BravoNor.Engine.LogChannels;

namespace BravoNor.Crafting
{
    /// <summary>
    /// Commits one craft: a positive amount buys copies of the card with sparks, a negative one
    /// sells copies for sparks, at the card's crafting prices and by the same rules the broker
    /// shows the player. The inventory and its delta for the next sync take the new card count
    /// and spark balance, both are saved, and the request's callback learns the outcome. A craft
    /// the player cannot afford, or a sale of cards not owned, changes nothing and reports false.
    /// </summary>
    public class CraftCardCommand : HeroesCommand
    {
        [Inject]
        public CraftCardRequest Request { private get; set; }

        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public PlayerInventoryDeltaHolder PlayerInventoryDeltaHolder { private get; set; }

        [Inject]
        public LocalPlayerInventoryPersister LocalPlayerInventoryPersister { private get; set; }

        [Inject]
        public LocalPlayerInventoryDeltaPersister LocalPlayerInventoryDeltaPersister { private get; set; }

        [Inject]
        public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public override void Execute()
        {
            int cardId = Request.Dto.cardId;
            int amount = Request.Dto.amount;
            CardData data = CardDataProvider.GetCardData(cardId);
            PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            int owned = PlayerInventoryUtility.GetCardInventoryCount(cardId, inventory.Cards);

            CraftTransaction transaction = new CraftTransaction(cardId, owned, inventory.Sparks, data.CraftingBuy, data.CraftingSell);
            for (int i = 0; i < System.Math.Abs(amount); i++)
            {
                if (amount > 0 ? !transaction.CanBuy() : !transaction.CanSell())
                {
                    ChannelLogger.LogWarning(Channels.CRAFTING, $"Cannot craft {amount} of card {cardId}: owns {owned}, has {inventory.Sparks} sparks");
                    Request.OnCompletionArgIsSuccess(false);
                    return;
                }
                if (amount > 0)
                {
                    transaction.TryBuy();
                }
                else
                {
                    transaction.TrySell();
                }
            }

            int sparkChange = transaction.GetSparkBalance() - inventory.Sparks;
            ChannelLogger.LogDebug(Channels.CRAFTING, $"Crafted {amount} of card {cardId} for {sparkChange} sparks");
            PlayerInventory delta = PlayerInventoryDeltaHolder.GetLocalPlayerInventory();
            PlayerInventoryUtility.AddCardToInventory(cardId, inventory.Cards, amount);
            PlayerInventoryUtility.AddCardToInventory(cardId, delta.Cards, amount);
            inventory.Sparks += sparkChange;
            delta.Sparks += sparkChange;
            LocalPlayerInventoryPersister.Write(inventory);
            LocalPlayerInventoryDeltaPersister.Write(delta);
            PlayerInventoryModifiedSignal.Dispatch();
            Request.OnCompletionArgIsSuccess(true);
        }
    }
}
