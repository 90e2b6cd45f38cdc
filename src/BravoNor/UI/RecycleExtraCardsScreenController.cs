/*
 * Offers to sell every excess card copy for sparks, then sends that sale to the server. The
 * command reads per-card excess counts, totals copies and spark value, and places all three in a
 * context on an overlay screen. The mediator reads that same context to fill its labels, build the
 * sell request and lower new-card records. A successful sale plays the confirmation trigger,
 * decrements the records, requests an inventory sync, and dispatches the success signal once the
 * sync completes. A failure hides the spinner and shows a message box, while Cancel and Continue
 * both play the end animation and pop the screen.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.CardInspection;
using BravoNor.Core;
using BravoNor.Core.Utilities;
using BravoNor.Crafting;
using BravoNor.Engine.Components;
using BravoNor.Engine.Utilities;
using BravoNor.Engine.Dtos;
using BravoNor.Game;
using BravoNor.Inventory;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using BravoNor.Social;
using BravoNor.Utilities;
using StringFormatter = BravoNor.Utilities.StringFormatter;
using strange.extensions.command.impl;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
namespace BravoNor.UI
{
	public class ShowRecycleExtraCardsScreenSignal : Signal { }

	public class ShowRecycleExtraCardsScreenCommand : Command
    {
		[Inject] public ScreenLoader ScreenLoader { private get; set; }

		[Inject] public PrefabListLoadableScreenWithContext Screen { private get; set; }

        [Inject] public ExcessCardsDataProvider ExcessCardsDataProvider { private get; set; }

		[Inject] public CardDataProvider CardDataProvider { private get; set; }

		/// <summary>
		/// Totals are computed once, when the screen opens, and go in the context; the sell request
		/// later sends this same snapshot.
		/// </summary>
		public override void Execute()
        {
			// Keys are card ids and values are copy counts, as both totals read them. The context
			// keeps this dictionary object itself, not a copy.
			Dictionary<int, int> excessCardCountsDictionary = ExcessCardsDataProvider.GetExcessCardCounts();

			int totalExcessCards = GetTotalExcessCards(excessCardCountsDictionary);
			int totalSparks = GetTotalSparkValueOfExcessCards(excessCardCountsDictionary);

			this.Screen.PrefabPaths.Add("Prefabs/UI/RecycleExtraCardsScreen");
			this.Screen.Name = "RecycleExtraCardsPrompt";
			this.Screen.Context = new RecycleExtraCardsScreenContext(totalExcessCards, totalSparks, excessCardCountsDictionary);
			// The top HUD is hidden, the screen fades in, and presence is set to Busy while this
			// prompt is shown.
			this.Screen.ScreenConfig = new ScreenConfig()
			{
				HudConfig = TopHudConfig.HiddenConfig,
				UseFade = true,
				Presence = HeroesPresenceKey.Busy,
			};

			// The screen is loaded asynchronously as an overlay; the mediator later closes it with
			// PopScreen.
			this.ScreenLoader.OverlayScreenAsync(this.Screen);
        }


        private int GetTotalExcessCards(Dictionary<int, int> excessCardsDictionary)
        {
            // Sums copy counts over all card ids, e.g. {101: 2, 205: 3} gives 5; an empty
            // dictionary gives 0.
            int totalExcessCards = 0;
            foreach (KeyValuePair<int, int> entry in excessCardsDictionary)
            {
                totalExcessCards += entry.Value;
            }
            return totalExcessCards;
		}

		/// <summary>
		/// Spark value is CraftingSell times copies per card, e.g. 3 copies worth 5 each add 15.
		/// </summary>
		private int GetTotalSparkValueOfExcessCards(Dictionary<int, int> excessCardsDictionary)
        {
            int totalSparkValue = 0;
            foreach( KeyValuePair<int, int> entry in excessCardsDictionary)
            {
                int cardId = entry.Key;
                int count = entry.Value;
                // Every card id in the dictionary must have card data here, since CraftingSell is
                // read from the result with no check.
                CardData cardData = CardDataProvider.GetCardData(cardId);
                totalSparkValue += cardData.CraftingSell * count;
            }
            return totalSparkValue;
        }
	}

	/// <summary>
	/// Values are fixed at construction because the setters are private. The mediator reads this
	/// object from the view for labels, the sell request and the new-card decrement.
	/// </summary>
	public class RecycleExtraCardsScreenContext
    {
        public RecycleExtraCardsScreenContext(int totalExcessCards, int totalSparks, Dictionary<int, int> excessCardCountsDictionary)
        {
			this.TotalExcessCards = totalExcessCards;
            this.TotalSparksValue = totalSparks;
            this.ExcessCardCountsDictionary = excessCardCountsDictionary;
        }

        public int TotalExcessCards { get; private set; }
        public int TotalSparksValue { get; private set; }
        public Dictionary<int, int> ExcessCardCountsDictionary { get; private set; }
    }

    /// <summary>
    /// Lowercase field name is kept because it is serialized as the request body key.
    /// </summary>
    public class SellAllExtraCardsDto
    {
        public Dictionary<string, int> cards = new Dictionary<string, int>();
    }

    /// <summary>
    /// Dispatched by the mediator only after both the sale and the following inventory sync have
    /// completed.
    /// </summary>
    public class SellAllCardsSucceededSignal : Signal { }

    /// <summary>
    /// Recycle posts the sale and waits for the server, while Cancel and Continue only close the
    /// screen.
    /// </summary>
    public class RecycleExtraCardsScreenMediator : Mediator
	{
		public RecycleExtraCardsScreenMediator() 
		{
		}

		[Inject] public RecycleExtraCardsScreenView View {private get; set; }

        [Inject] public WebRequestFactory WebRequestFactory { private get; set; }

        [Inject] public WebRequestProcessor WebRequestProcessor { private get; set; }

        [Inject] public ShowGenericMessageBoxSignal ShowGenericMessageBoxSignal { private get; set; }

        [Inject] public LocalizationMapper LocalizationMapper { private get; set; }

		[Inject] public ScreenLoader ScreenLoader { private get; set; }

        [Inject] public ShowForegroundNetworkRequestSpinnerSignal ShowForegroundNetworkRequestSpinnerSignal { private get; set; }

        [Inject] public HideForegroundNetworkRequestSpinnerSignal HideForegroundNetworkRequestSpinnerSignal { private get; set; }

        [Inject] public ServerEnvironment ServerEnvironment { private get; set; }

        [Inject] public SellAllCardsSucceededSignal SellAllCardsSucceededSignal { private get; set; }

        [Inject] public ISyncCoordinator SyncCoordinator { private get; set; }

        [Inject] public NewCardDataProvider NewCardDataProvider { private get; set; }

        [Inject] public StringFormatter StringFormatter { private get; set; }

		public override void OnRegister()
		{
			base.OnRegister();

            // Read the context before wiring buttons; labels are filled once, so later changes to
            // it are not shown.
            RecycleExtraCardsScreenContext context = this.View.GetContext();
            this.View.RecycleExtrasButton.TapSignal.AddListener(OnRecycleExtrasButtonTapped);
            this.View.CancelButton.TapSignal.AddListener(OnCancelButtonTapped);
			this.View.ContinueButton.TapSignal.AddListener(OnOkButtonTapped);

            // Each label is optional on the view; a missing one is skipped rather than failing
            // registration.
            if (this.View.RecycledCardCount != null)
            {
                this.View.RecycledCardCount.text = GetFormattedTextString(View.RecycledCardCountLocStringKey, context.TotalExcessCards);
            }

            if (this.View.RewardSparkCount != null)
            {
                // Shows the reward with a leading plus, e.g. a total of 120 becomes "+" followed
                // by the store-formatted 120.
                this.View.RewardSparkCount.text = "+" + StringFormatter.FormatAsStoreNumber(context.TotalSparksValue);
            }
		}

        private string GetFormattedTextString(string locKey, int intParam)
        {
            // The translated string needs a {0} placeholder, which receives the store-formatted
            // count.
            return string.Format(LocalizationMapper.TranslateString(locKey), StringFormatter.FormatAsStoreNumber(intParam));
        }

        private void OnRecycleExtrasButtonTapped()
        {
            // Card ids are sent as string keys since the JSON body is keyed by string.
            Dictionary<string, int> cards = new Dictionary<string, int>();
            foreach (KeyValuePair<int, int> entry in this.View.GetContext().ExcessCardCountsDictionary)
            {
                cards.Add(entry.Key.ToString(), entry.Value);
            }

            SellAllExtraCardsDto sellAllExtraCardsDto = new SellAllExtraCardsDto()
            {
                cards = cards
            };

            // The success and failure callbacks are bound here; nothing is sent until Process is
            // called below.
            WebRequest webRequest = WebRequestFactory.CreateSerializedJsonPostRequest<SellAllExtraCardsDto, CraftCardResponseDto>(
                url: GenerateSellUrl(),
                requestData: sellAllExtraCardsDto,
                onSuccess: OnRecycleExtraCardsSuccess,
                onFailure: OnRecycleExtraCardsFailure
            );

            // Auth and version headers must be added before Process sends the request.
            WebRequestFactory.AddAuthTokenHeaders(webRequest);
            WebRequestFactory.AddVersionsHeaders(webRequest);

            WebRequestProcessor.Process(webRequest);
            // The spinner stays up until the inventory sync finishes or the request fails.
            this.ShowForegroundNetworkRequestSpinnerSignal.Dispatch();
        }

        private void OnCancelButtonTapped()
		{
            // Plays the closing animation and pops the screen in the same call, without waiting
            // for the animation to end.
            this.View.ScreenAnimator.Play("End");
			this.ScreenLoader.PopScreen();
		}

		private void OnOkButtonTapped()
		{

            // Follows the same close path as Cancel: the end animation, then the pop.
            this.View.ScreenAnimator.Play("End");
			this.ScreenLoader.PopScreen();
		}

        /// <summary>
        /// Order: play the confirmation, clear new-card counters for the sold copies, then resync
        /// the inventory from the server.
        /// </summary>
        void OnRecycleExtraCardsSuccess(CraftCardResponseDto craftCardResponse)
        {
            this.View.ScreenAnimator.SetTrigger(this.View.TransitionToConfirmationAnimTrigger);
            DecrementNewCountersForRecycledCards();
            SyncPlayerInventory();
        }

        void SyncPlayerInventory()
        {
            // The completion callback is registered for an inventory sync at AFTER_CURRENT_REQUEST
            // level, and SyncData then starts the sync. Registration comes first so the callback
            // is attached when the sync runs.
            this.SyncCoordinator.RequestSyncLevel(Engine.Utilities.SyncDataType.INVENTORY, Engine.Utilities.SyncLevelRequired.AFTER_CURRENT_REQUEST, OnPlayerInventorySyncComplete);
            this.SyncCoordinator.SyncData();
        }

        /// <summary>
        /// The success signal fires only after the sync, so listeners read the updated inventory.
        /// </summary>
        void OnPlayerInventorySyncComplete(ServerSyncResults result)
        {
            this.HideForegroundNetworkRequestSpinnerSignal.Dispatch();
            this.SellAllCardsSucceededSignal.Dispatch();
        }

        /// <summary>
        /// Any server error shows a generic message; the screen stays open and nothing local is
        /// changed.
        /// </summary>
        void OnRecycleExtraCardsFailure(ServerErrorResponseDto errorResponse)
        {
            var message = new GenericMessageBoxParameters()
            {
                ShowBackground = false,
                MessageText = LocalizationMapper.TranslateString("ACCOUNT_EMAILREG_REGISTER_ERROR_GENERIC_NIMBLE"),
                ButtonText = LocalizationMapper.TranslateString("BUTTON_OK"),
                OnButtonTapped = HandleRecycleExtraCardsFailedMessageBoxDismissed,
            };

            this.HideForegroundNetworkRequestSpinnerSignal.Dispatch();

            this.ShowGenericMessageBoxSignal.Dispatch(message);
        }

        void HandleRecycleExtraCardsFailedMessageBoxDismissed()
        {
            // Only the message box is popped, by name, so the recycle screen stays open for
            // another try or for Cancel.
            this.ScreenLoader.PopScreenByName("GenericMessageBox");
        }

		/// <summary>
		/// Decrements new-card records by the sold count for each card in the snapshot.
		/// </summary>
		private void DecrementNewCountersForRecycledCards()
        {
			// This reads the same snapshot that the sell request sent, so each record drops by
			// exactly the number of copies sold.
			var craftedCardsThatAreNotBrandNew = this.View.GetContext().ExcessCardCountsDictionary;
			foreach (var newCardInfo in craftedCardsThatAreNotBrandNew)
			{
				NewCardDataProvider.DecrementNewCardRecord(newCardInfo.Key, newCardInfo.Value);
			}
		}

        private string GenerateSellUrl()
        {
            // The path is appended directly, so the base crafting URL must already end with a
            // slash.
            return $"{this.ServerEnvironment.GetBaseCraftingUrl()}v1/craftSell";
        }
	}

}
