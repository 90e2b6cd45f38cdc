/*
 * Sends metrics when a booster pack is opened. The first event records one pack spent, and then
 * one event per content item reports the quantity received and the player's balance of that item.
 * Items are mapped by inventory type, and any type other than card, hero or currency is logged as
 * a warning and sends nothing.
 */
using BravoNor.Application;
using BravoNor.CopernicusEvents;
using BravoNor.Engine.Data;
using BravoNor.Inventory;

namespace BravoNor.PackOpening
{
	public class PackOpenedMetricsCommand : HeroesCommand
	{
		[Inject]
		public UnopenedBoosterPack PackThatWasOpened { private get; set; }

		[Inject]
		public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

		[Inject]
		public SendCopernicusGameCurrencyEventSignal SendCopernicusGameCurrencyEventSignal { private get; set; }
		
		public override void Execute()
		{
			DispatchPackOpened(PackThatWasOpened);
			DispatchContentsOfPackReceived(PackThatWasOpened);
		}

		private void DispatchPackOpened(UnopenedBoosterPack packThatWasOpened)
		{
			// Amount -1 records a single pack leaving the inventory, and SubType carries the pack
			// type id.
			CopernicusGameCurrencyEvent data = new CopernicusGameCurrencyEvent
			{
				 Amount = -1,
				 Source = CopernicusGameCurrencySource.OpenedPack,
				 SubType = packThatWasOpened.PackTypeId,
				 Type = CopernicusGameCurrencyType.Pack
			};

			SendCopernicusGameCurrencyEventSignal.Dispatch(data);
		}

		private void DispatchContentsOfPackReceived(UnopenedBoosterPack packThatWasOpened)
		{
			foreach (BoosterPackContents item in packThatWasOpened.Contents)
			{
				SendGameCurrencyEventForItemReceived(item);
			}
		}

		private void SendGameCurrencyEventForItemReceived(BoosterPackContents item)
		{
			// This switch and the one in CurrentBalance cover the same three types, so a new
			// inventory type needs a case in both.
			CopernicusGameCurrencyType type;
			switch (item.Type)
			{
				case InventoryType.CARD:
					type = CopernicusGameCurrencyType.Card;
					break;
				case InventoryType.HERO:
					type = CopernicusGameCurrencyType.Hero;
					break;
				case InventoryType.CURRENCY:
					type = CopernicusGameCurrencyType.Currency;
					break;
				default:
					CommandLogger.LogWarning(BravoNor.Engine.LogChannels.METRICS, string.Format("Unhandled booster pack content type: {0}", item.Type));
					return;
			}

			// The balance is read from the local player's inventory when the event is sent, so it
			// is an after-event figure only if the pack's items are already in that inventory.
			int balance = CurrentBalance(item);
			CopernicusGameCurrencyEvent data = new CopernicusGameCurrencyEvent
			{
				Amount = item.Quantity,
				Source = CopernicusGameCurrencySource.OpenedPack,
				SubType = item.Id,
				Type = type,
				CurrentBalanceAfterEvent = balance
			};

			SendCopernicusGameCurrencyEventSignal.Dispatch(data);
		}

		private int CurrentBalance(BoosterPackContents item)
		{
			switch(item.Type)
			{
				case InventoryType.CARD:
					// Card ids are parsed as integers, as in the display converter, while hero and
					// currency ids are passed as strings.
					return PlayerInventoryUtility.GetCardInventoryCount(int.Parse(item.Id), PlayerInventoryHolder.GetLocalPlayerInventory().Cards);
				case InventoryType.HERO:
					return PlayerInventoryUtility.GetHeroInventoryCount(item.Id, PlayerInventoryHolder.GetLocalPlayerInventory().Heroes);
				case InventoryType.CURRENCY:
					return CurrencyUtilities.GetCurrentCurrencyBalance(item.Id, PlayerInventoryHolder.GetLocalPlayerInventory().Currencies);
			}
			return 0;
		}
	}
}
