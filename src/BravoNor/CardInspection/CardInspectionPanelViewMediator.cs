/*
 * Strange mediator that turns panel changes into displayed card data. When the inspected item
 * changes, it cancels any pending load, destroys the previous card and unloads its avatar asset,
 * and drops focus. For a non-negative card id it then fills text, stats, metadata and quantity at
 * once and starts an async card creation; HandleCardCreated attaches the result, records the
 * avatar's prefab path for unloading and its object for audio, and may play the enter animation.
 * Focus changes mute or unmute the avatar, and the enter animation plays at most once per
 * inspected card. Removal cancels the pending load, mutes the avatar and unloads its asset.
 */
using UnityEngine;
using BravoNor.Game;
using BravoNor.Core.Utilities;
using BravoNor.Utilities;
using BravoNor.Common;
using BravoNor.UI;
using BravoNor.Inventory;

namespace BravoNor.CardInspection
{
    public class CardInspectionPanelViewMediator : strange.extensions.mediation.impl.Mediator
    {
        private const string TYPE_SEPARATOR = " ";

        [Inject] public CardInspectionPanelView View { private get; set; }
        [Inject] public CardViewFactory CardViewFactory { private get; set; }
        [Inject] public LocalizationMapper LocalizationMapper { private get; set; }
        [Inject] public PlayerInventoryHolder PlayerInventory { private get; set; }
        [Inject] public CardDataProvider CardDataProvider { private get; set; }
        [Inject] public SoundManagerInterface SoundManager { private get; set; }
        [Inject] public KeywordAbilityInfoProvider KeywordAbilityInfoProvider { private get; set; }
        [Inject] public ResourceLoader ResourceLoader { private get; set; }
        [Inject] public ViewConfigurator ViewConfigurator { private get; set; }
        [Inject] public CardInspectionPanelTextDataFactory TextDataFactory { private get; set; }

        /// <summary>
        /// Prefab path of the attached avatar, unloaded when the card is replaced or the mediator
        /// is removed; null when there is nothing to unload.
        /// </summary>
        private string CardResourcePath;
        /// <summary>
        /// Avatar object whose audio aux follows focus; it is set in HandleCardCreated.
        /// </summary>
        private GameObject AvatarGameObject;
        /// <summary>
        /// Pending async card creation, cancelled on change or removal; the completion callback
        /// sets it to null.
        /// </summary>
        private ResourceLoadRequest ActiveResourceLoadRequest;
        /// <summary>
        /// Last focus value, used so HandleSetFocus reacts only to changes.
        /// </summary>
        private bool InFocus;
        /// <summary>
        /// Reset on each inspected-card change, so the enter animation plays once per card.
        /// </summary>
        private bool PlayedEnterAnimation;

        /// <summary>
        /// The count view's initial visibility depends on context: it is hidden in game and while
        /// opening packs.
        /// </summary>
        public override void OnRegister()
        {
            View.InspectedCardChangedSignal.AddListener(HandleInspectedCardChanged);
            View.PanelFocusSetSignal.AddListener(HandleSetFocus);
			if (View.TappableTaggedTextView != null)
			{
				View.TappableTaggedTextView.TaggedTextView.OnNonLinkTapped.AddListener(HandleDescriptionNonLinkTapped);
				// Init is called after the non-link tap listener is added.
				View.TappableTaggedTextView.Init();
			}
            View.SetCardCountActive(!ViewConfigurator.IsInGame() && !ViewConfigurator.IsOpeningPacks());
        }

        /// <summary>
        /// Cancelling first keeps a late creation callback from attaching a card after removal; the
        /// avatar is muted before its asset is unloaded.
        /// </summary>
        public override void OnRemove()
        {
            CancelActiveResourceLoadRequest();
            SetAudioForAvatar(AvatarGameObject, false);
            UnloadCardAssets();
        }

        private void CancelActiveResourceLoadRequest()
        {
            if (ActiveResourceLoadRequest != null)
            {
                ActiveResourceLoadRequest.Cancel();
            }
        }

		/// <summary>
		/// Taps on the description outside links count as panel taps only while no tooltip is
		/// showing.
		/// </summary>
		private void HandleDescriptionNonLinkTapped()
		{
			if (View.TappableTaggedTextView != null && !View.TappableTaggedTextView.IsShowingTooltip())
			{
				View.OnTapped();
			}
		}

        /// <summary>
        /// The old card is torn down before anything new is shown, and focus is forced off, which
        /// mutes the old avatar and closes tooltips when the panel was focused. The panel then
        /// needs SetFocusedPanel(true) to play the enter animation, unless
        /// PlayEnterAnimationImmediately is set. A negative id, such as -1, skips loading and plays
        /// the unrevealed frame.
        /// </summary>
        private void HandleInspectedCardChanged(CardInspectionData data)
        {
            CancelActiveResourceLoadRequest();

            DestroyAttachedCard();
            HandleSetFocus(false);
            PlayedEnterAnimation = false;

			if (View.TappableTaggedTextView != null)
			{
				View.TappableTaggedTextView.HideToolTip(true);
			}

            if (data.CardId >= 0)
            {
                SetViewValuesForCard(data);
                View.SetAssetLoadingSpinnerVisibility(true);
                ActiveResourceLoadRequest = BeginCardResourceLoadRequest(data.CardId);
                // Card 42, for example, gets the id "CardInspectionPanel_42"; the view must carry
                // an AutomationFindable component.
                View.gameObject.GetComponent<AutomationFindable>().AutomationId = "CardInspectionPanel_" + data.CardId;
            }
            else
            {
                View.PlayFrameUnrevealedAnimation();
            }
        }

        /// <summary>
        /// Edge-triggered: a repeated true or false does nothing, so audio and the enter animation
        /// are not re-applied.
        /// </summary>
        private void HandleSetFocus(bool inFocus)
        {
            if (inFocus && !InFocus)
            {
                HandleFrameBecameFocused();
            }
            else if (!inFocus && InFocus)
            {
                HandleFrameLostFocus();
            }
            InFocus = inFocus;
        }

        /// <summary>
        /// If the card has not loaded yet, PlayEnterAnimation does nothing and leaves the flag
        /// false; HandleCardCreated then plays it, because InFocus will be true by then.
        /// </summary>
        private void HandleFrameBecameFocused()
        {
            if (!PlayedEnterAnimation)
            {
                PlayEnterAnimation();
            }
            SetAudioForAvatar(AvatarGameObject, true);
        }

        private void HandleFrameLostFocus()
        {
			if (View.TappableTaggedTextView != null && View.TappableTaggedTextView.IsShowingTooltip())
			{
				View.TappableTaggedTextView.HideToolTip(false);
			}
            SetAudioForAvatar(AvatarGameObject, false);
        }

        /// <summary>
        /// The aux level is 1 when audible and 0 when muted, on the channel the view selects.
        /// </summary>
        private void SetAudioForAvatar(GameObject obj, bool audible)
        {
            if (obj != null)
            {
                SoundManager.SetAudioAux(obj, audible ? 1 : 0, View.AudioAuxType);
            }
        }

        /// <summary>
        /// Card data is read once, and every synchronous field is set from it before the async card
        /// load starts.
        /// </summary>
        private void SetViewValuesForCard(CardInspectionData inspectionData)
        {
            CardData cardData = CardDataProvider.GetCardData(inspectionData.CardId);
            SetViewDescriptionFieldsForCard(cardData, inspectionData);
            SetViewStatFieldsForCard(cardData);
            SetViewMetaDataFieldsForCard(cardData);
            SetViewCardQuantityForCard(cardData);
            if (View.TappableTaggedTextView != null)
            {
                View.TappableTaggedTextView.Configure(cardData.Faction, KeywordAbilityInfoProvider);
            }
        }

        private void SetViewDescriptionFieldsForCard(CardData cardData, CardInspectionData inspectionData)
        {
			var textData = TextDataFactory.CreateFrom(cardData, inspectionData);
			View.SetText(textData);
			View.SetHasDescription(textData.HasDescription);
        }
        
        private void SetViewStatFieldsForCard(CardData cardData)
        {
            SetViewSunCostFieldsForCard(cardData);
            SetViewHealthAndAttackFieldsForCard(cardData);
        }

        private void SetViewSunCostFieldsForCard(CardData cardData)
        {
            View.SetAndShowSunCost(cardData.Faction, cardData.DisplaySunCost);
        }

        private void SetViewHealthAndAttackFieldsForCard(CardData cardData)
        {
            if (cardData.IsFighter)
            {
                SetStatsForFighter(cardData);
            }
            else
            {
                View.HideFighterStats();
            }
        }

        private void SetStatsForFighter(CardData cardData)
        {
            View.SetAndShowFighterStats(cardData.DisplayAttack, cardData.DisplayHealth);
            CardFrameIconType iconType = HealthIconDecider.GetHealthSpriteType(cardData.SpecialAbilities);
            View.SetHealthIcon(iconType);

            CardFrameIconType attackIconType = AttackIconDecider.GetAttackSpriteType(cardData.SpecialAbilities);
            View.SetAttackIcon(attackIconType);
        }

        private void SetViewMetaDataFieldsForCard(CardData cardData)
        {
            View.SetCardColor(cardData.Color);
            // A set-specific rarity key is preferred. Otherwise the generic key for the rarity is
            // translated, and a rarity with no case gives an empty key.
            var rarityValue = (Engine.Components.RarityValue)cardData.Rarity;
            string rarityLabelLocalizedText = !string.IsNullOrEmpty(cardData.SetAndRarityKey) ? 
                LocalizationMapper.TranslateString(cardData.SetAndRarityKey) : 
                LocalizationMapper.TranslateString(GetLocalizationKeyForRarity(rarityValue));
            View.SetRarity(rarityValue, rarityLabelLocalizedText, cardData.Set);
        }
        
        private string GetLocalizationKeyForRarity(Engine.Components.RarityValue rarity)
        {
            switch (rarity)
            {
                case Engine.Components.RarityValue.R1:
                    return "RARITY_R1";
                case Engine.Components.RarityValue.R2:
                    return "RARITY_R2";
                case Engine.Components.RarityValue.R3:
                    return "RARITY_R3";
                case Engine.Components.RarityValue.R4:
                    return "RARITY_R4";
                case Engine.Components.RarityValue.R0:
                    return "RARITY_SILVER";
                case Engine.Components.RarityValue.Event:
                    return "RARITY_EVENT";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Powers hide the count. Other cards show their inventory quantity; with a standard
        /// dictionary, a card the player does not own gets 0 and shows "x0".
        /// </summary>
        private void SetViewCardQuantityForCard(CardData cardData)
        {
            if (cardData.IsPower || cardData.IsPrimaryPower)
            {
                View.SetCardCountActive(false);
            }
            else
            {
                Engine.Data.PlayerInventory inventory = PlayerInventory.GetLocalPlayerInventory();
                int quantity;
                inventory.Cards.TryGetValue(cardData.Id, out quantity);
                View.SetItemCount(quantity);
            }
        }

        /// <summary>
        /// Unloading the avatar asset happens before the card object is destroyed, and only when a
        /// card is actually attached.
        /// </summary>
        private void DestroyAttachedCard()
        {
            CardView cardView = View.GetAttachedCard();
            if (cardView != null)
            {
                UnloadCardAssets();
                GameObject.Destroy(cardView.GetGameObject());
                View.ClearAttachedCard();
            }
        }

        /// <summary>
        /// Clearing the path means a second call, for example OnRemove after a change, does not
        /// unload the same asset twice.
        /// </summary>
        private void UnloadCardAssets()
        {
            if (string.IsNullOrEmpty(CardResourcePath) == false)
            {
                ResourceLoader.UnloadAsset(CardResourcePath);
            }
            CardResourcePath = null;
        }

        /// <summary>
        /// Requests both avatar and frame. The lambda captures newCardId, so the callback reports
        /// the id that started this request.
        /// </summary>
        private ResourceLoadRequest BeginCardResourceLoadRequest(int newCardId)
        {
            var config = new CardViewConfiguration()
            {
                Avatar = true,
                Frame = true
            };
            return CardViewFactory.CreateCardAsync(newCardId, config,
                cardView =>
                {
                    HandleCardCreated(newCardId, cardView);
                }
            );
        }
        
        /// <summary>
        /// Card data is fetched again to choose the fighter or non-fighter anchor. The avatar's
        /// audio matches the current focus at arrival time.
        /// </summary>
        private void HandleCardCreated(int cardId, CardView cardView)
        {
            ActiveResourceLoadRequest = null;
            CardData cardData = CardDataProvider.GetCardData(cardId);
            View.AttachCard(cardView, cardData.IsFighter);
            View.SetAssetLoadingSpinnerVisibility(false);
            CardResourcePath = View.GetAttachedCardAvatar().GetPrefabPath();
            AvatarGameObject = View.GetAttachedCardAvatar().GetGameObject();
            SetAudioForAvatar(AvatarGameObject, InFocus);

            // For example, an unfocused panel without PlayEnterAnimationImmediately leaves the
            // animation for the next focus gain.
            if (InFocus || View.PlayEnterAnimationImmediately)
            {
                if (!PlayedEnterAnimation)
                {
                    PlayEnterAnimation();
                }
            }
        }

        /// <summary>
        /// With no attached card this does nothing and keeps PlayedEnterAnimation false, so a later
        /// focus or load can retry.
        /// </summary>
        private void PlayEnterAnimation()
        {
            if (View.GetAttachedCard() != null)
            {
                View.GetAttachedCard().ShowForInspection();
                PlayedEnterAnimation = true;
            }
        }
    }
}
