/*
 * Unity view for a card inspection panel: it holds the scene references and applies whatever
 * values it is given, while a separate mediator listens to its signals and decides what to show.
 * SetInspectedCard stores new inspection data and dispatches InspectedCardChangedSignal only when
 * that data differs from the current item; the listener then calls back into the setters (text,
 * stats, colors, rarity, count) and later AttachCard once a card view is ready. Most setters skip
 * references left unassigned, so one prefab can leave parts of the frame out. Hiding runs through
 * the animator: PlayFrameHideAnimation sets the hide trigger and waits for HiddenSignal, which
 * Awake wires to the exit of the hide state.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using BravoNor.Game;

namespace BravoNor.CardInspection
{
	[RequireComponent(typeof(CanvasGroup))]
	public class CardInspectionPanelView : strange.extensions.mediation.impl.View, RewardInspectionView, CraftableFrameView
	{

		/// <summary>
		/// AttachCard parents the card under this anchor for fighters and under
		/// CardPreviewPositionNonFighter otherwise.
		/// </summary>
		public Transform CardPreviewPositionFighter;
		public Transform CardPreviewPositionNonFighter;
		public BravoNor.Common.AssetLoadingSpinnerView AssetLoadingSpinnerView;
		public Animator FrameAnimator;
		public GameObject CardNamePositionDefault;
		public GameObject CardNamePositionNoDescription;
		public  TMPro.TextMeshProUGUI CardNameLabelUI;
		public   TMPro.TextMeshProUGUI CreationSourceLabelUI;
		public enum CardDescriptionType
		{
			Short,
			Long
		};
		/// <summary>
		/// Chooses which localization key SetText gives to the tappable description: the long key
		/// or the short key.
		/// </summary>
		public CardDescriptionType DescriptionType;

		public  TaggedTextWithTappableLinkView TappableTaggedTextView;
		public  TMPro.TextMeshProUGUI CardFlavorTextLabelUI;
		public CardInspectionSunCostView SunCostView;

		/// <summary>
		/// Every view here gets the first color from SetCardColor, and every view in
		/// SecondCardColorViews gets the second; a single-color card gives both lists the same
		/// color.
		/// </summary>
		public List<CardInspectionColorView> FirstCardColorViews = new List<CardInspectionColorView>();
		public List<CardInspectionColorView> SecondCardColorViews = new List<CardInspectionColorView>();

		/// <summary>
		/// The left sprite view is shown only for two-color cards, while the right one is always
		/// shown, holding the second color or the only color.
		/// </summary>
		public CardInspectionColorView LeftCardColorSpriteView;
		public CardInspectionColorView RightCardColorSpriteView;

		public CardInspectionStatView HealthView;
		public CardInspectionStatView AttackView;

		public CardInspectionRarityView RarityView;
		public GameObject CardDescriptionHolder;
		public  TMPro.TextMeshProUGUI CardSubtypesLabelUI;

		public GameObject CardCountView;
		public TMPro.TextMeshProUGUI CardCountLabel;

		public BravoNor.HeroSelect.CardColorButtonView ColorButtonLeft;
		public BravoNor.HeroSelect.CardColorButtonView ColorButtonRight;

		/// <summary>
		/// Uniform scale applied to the attached card's transform before it is parented to a
		/// preview anchor.
		/// </summary>
		public float AttachedCardScale;

		/// <summary>
		/// Fires only from SetInspectedCard, and only when the new data does not match
		/// InspectedItem.
		/// </summary>
		public Signal<CardInspectionData> InspectedCardChangedSignal = new Signal<CardInspectionData>();
		public Signal<bool> PanelFocusSetSignal = new Signal<bool>();
		public Signal TappedSignal = new Signal();
		public Signal<GameObject> AttachedCardChangedSignal = new Signal<GameObject>();
		/// <summary>
		/// Dispatched when the animator leaves the hide state; PlayFrameHideAnimation adds its
		/// callback as a one-shot listener.
		/// </summary>
		public Signal HiddenSignal = new Signal();

		public CardInspectionData InspectedItem;
		public GameObject NewMarkerPrefab;
		public GameObject CardPositionRoot;
		/// <summary>
		/// Read by the mediator so the enter animation can play as soon as the card loads, even
		/// when the panel is not focused.
		/// </summary>
		public bool PlayEnterAnimationImmediately = false;
		public SoundManager.AudioAuxType AudioAuxType;
		public BravoNor.Game.CardFrameIconSprites IconSprites;
		/// <summary>
		/// Format string whose {0} receives the card's types text; it is used only when that text
		/// is non-empty.
		/// </summary>
		public string SubTypeFormatString;

		/// <summary>
		/// Enum values cached once; Enum.GetValues returns them in ascending numeric order, so a
		/// lower-valued color always becomes the "first" color of a combined value.
		/// </summary>
		private static readonly Engine.Components.CardColor[] AllCardColors = (Engine.Components.CardColor[]) System.Enum.GetValues(typeof(Engine.Components.CardColor));
		private CardView AttachedCard;
		private CardAvatarView AttachedCardAvatar;
		/// <summary>
		/// Set by PlayFrameHideAnimation and never cleared in this class, so IsHiding stays true
		/// once hiding has begun.
		/// </summary>
		private bool HideAnimationStarted;

		/// <summary>
		/// Its Id keys the exit action that Awake registers on the state machine listener.
		/// </summary>
		public static AnimationParameter HideState = new AnimationParameter() { Name = "CardInspectionFrame_Hide" };

		/// <summary>
		/// Without the listener component, the hide state's exit never raises HiddenSignal, so
		/// callbacks passed to PlayFrameHideAnimation run only when FrameAnimator is null. Stats
		/// start hidden until card data shows them.
		/// </summary>
		protected override void Awake()
		{
			var stateMachineBehaviourListener = GetComponent<global::BravoNor.Common.StateMachineBehaviourListener> ();
			if (stateMachineBehaviourListener != null) {
				stateMachineBehaviourListener.RegisterExitAction (HideState.Id, OnNewHandler);
			}
			HideStatsAtStart ();
		}
			
		/// <summary>
		/// Editor context-menu helper that inspects card id 10 and plays the reveal trigger
		/// directly.
		/// </summary>
		[ContextMenu("Inspect Peashooter")]
		public void InspectPeashooter()
		{
			SetInspectedCard(10);
			FrameAnimator.SetTrigger("RevealTrigger");
		}

		/// <summary>
		/// Wraps a bare id in inspection data, with -1 as the second constructor argument.
		/// </summary>
		public void SetInspectedCard(int newInspectedCard)
		{
			SetInspectedCard(new CardInspectionData(newInspectedCard, -1));
		}

        public void SetInspectedItem(InspectionItem item)
        {
            SetInspectedCard(item.ToInspectionData());
        }

        /// <summary>
        /// Change detection keeps repeated calls with matching data from reloading the card and
        /// resetting the panel.
        /// </summary>
        public void SetInspectedCard(CardInspectionData data)
		{
			if (!InspectedItem.Matches(data))
			{
				InspectedItem = data;
				InspectedCardChangedSignal.Dispatch(InspectedItem);
			}
		}

		/// <summary>
		/// Turns off input for the whole panel through its CanvasGroup, which RequireComponent
		/// guarantees; nothing in this class turns it back on.
		/// </summary>
		public void DisableInteration()
		{
			var canvasGroup = GetComponent<CanvasGroup>();
			canvasGroup.interactable = false;
		}

		/// <summary>
		/// Caches the card and its avatar, scales the card, and then parents it with
		/// worldPositionStays false, so the local transform is kept relative to the chosen anchor.
		/// The sorting layer is fixed before AttachedCardChangedSignal fires, so listeners see the
		/// card already placed.
		/// </summary>
		public void AttachCard(CardView card, bool isFighter)
		{
			AttachedCard = card;
			AttachedCardAvatar = card.GetAvatar();
			var gameObject = AttachedCard.GetGameObject ();
			gameObject.transform.localScale = Vector3.one * AttachedCardScale;
			gameObject.transform.SetParent (isFighter ? CardPreviewPositionFighter : CardPreviewPositionNonFighter, false);
			if (CardPositionRoot != null)
			{
				BravoNor.UI.UIUtilities.SetRendererSortingLayerFromCanvasCameraSetter(CardPositionRoot, CardPositionRoot);
			}

			AttachedCardChangedSignal.Dispatch (gameObject);
		}

		public void SetFocusedPanel(bool inFocus)
		{
			PanelFocusSetSignal.Dispatch(inFocus);
		}

		/// <summary>
		/// Only drops the references; the caller is responsible for destroying the card's
		/// GameObject.
		/// </summary>
		public void ClearAttachedCard()
		{
			AttachedCard = null;
			AttachedCardAvatar = null;
		}

		public CardView GetAttachedCard()
		{
			return AttachedCard;
		}

		public CardAvatarView GetAttachedCardAvatar()
		{
			return AttachedCardAvatar;
		}

		public void OnTapped()
		{
			TappedSignal.Dispatch();
		}

		public void HideStatsAtStart()
		{
			if (SunCostView != null) {
				SunCostView.Hide ();
			}
			if (HealthView != null) {
				HealthView.Hide ();
			}
			if (AttackView != null) {
				AttackView.Hide ();
			}
		}

		/// <summary>
		/// Each label is optional and set only when assigned. For the subtypes label, an empty
		/// types text gives an empty label instead of a format string with nothing in it.
		/// </summary>
		public void SetText(CardInspectionPanelTextData textData)
		{
			if (CardNameLabelUI != null)
			{
				CardNameLabelUI.text = textData.Name;
			}

			if (TappableTaggedTextView != null)
			{
				switch (DescriptionType)
				{
				case CardDescriptionType.Long:
					TappableTaggedTextView.TaggedTextView.SetTextFromLocalizationKey(textData.LongDescriptionLocalizationKey);
					break;
				case CardDescriptionType.Short:
					TappableTaggedTextView.TaggedTextView.SetTextFromLocalizationKey(textData.ShortDescriptionLocalizationKey);
					break;
				}
			}
			if (CardFlavorTextLabelUI != null)
			{
				CardFlavorTextLabelUI.text = textData.FlavorText;
			}
			if (CardSubtypesLabelUI != null)
			{
				CardSubtypesLabelUI.text = textData.TypesText.Length > 0 ? string.Format(SubTypeFormatString, textData.TypesText) : string.Empty;
			}
			SetCreationSourceText(textData.CreationSourceText);
		}

		/// <summary>
		/// A null or empty source deactivates the label rather than leaving a blank line.
		/// </summary>
		private void SetCreationSourceText(string creationSourceText)
		{
			if (CreationSourceLabelUI != null)
			{
				if (string.IsNullOrEmpty(creationSourceText))
				{
					CreationSourceLabelUI.gameObject.SetActive(false);
				}
				else
				{
					CreationSourceLabelUI.gameObject.SetActive(true);
					CreationSourceLabelUI.text = creationSourceText;
				}
			}
		}

		/// <summary>
		/// Moves the name label to one of two anchors only when all three references exist, keeping
		/// local offsets because worldPositionStays is false. The description holder follows the
		/// same flag.
		/// </summary>
		public void SetHasDescription(bool hasDescription)
		{
			if (CardNameLabelUI != null && CardNamePositionDefault != null && CardNamePositionNoDescription != null)
			{
				CardNameLabelUI.transform.SetParent(hasDescription ? CardNamePositionDefault.transform : CardNamePositionNoDescription.transform, false);
			}
			if (CardDescriptionHolder != null)
			{
				CardDescriptionHolder.SetActive(hasDescription);
			}
		}

		/// <summary>
		/// The faction is set before the cost is shown, so the cost appears with that faction's
		/// styling.
		/// </summary>
		public void SetAndShowSunCost(Engine.FactionType factionType, int sunCost)
		{
			if (SunCostView != null)
			{
				SunCostView.SetFaction(factionType);
				SunCostView.ShowAndSetSunCost(sunCost);
			}
		}

		/// <summary>
		/// Health is always shown when its view exists, but attack is shown only when it is above
		/// zero. For example, attack 0 with health 3 shows "3" for health and hides the attack
		/// view.
		/// </summary>
		public void SetAndShowFighterStats(int attack, int health)
		{
			if (HealthView != null) {
				HealthView.ShowAndSetText(health.ToString());
			}
			if (AttackView != null)
			{
				if (attack > 0)
				{
					AttackView.ShowAndSetText(attack.ToString());
				}
				else
				{
					AttackView.Hide();
				}
			}
		}

		public void SetAttackIcon(CardFrameIconType iconType)
		{
			SetStatIcon (AttackView, iconType);
		}

		public void SetHealthIcon(CardFrameIconType iconType)
		{
			SetStatIcon (HealthView, iconType);
		}

		/// <summary>
		/// Looks up the sprite for the icon type in IconSprites, which must be assigned whenever
		/// the stat view is.
		/// </summary>
		private void SetStatIcon(CardInspectionStatView view, CardFrameIconType iconType)
		{
			if (null != view) 
			{
				Sprite iconSprite = IconSprites.GetSpriteByType(iconType);
				view.SetIconSprite(iconSprite);
			}
		}

		public void HideFighterStats()
		{
			if (HealthView != null)
			{
				HealthView.Hide();
			}
			if (AttackView != null)
			{
				AttackView.Hide();
			}
		}

		/// <summary>
		/// For example, a combined color with two member bits puts the lower-valued member first
		/// and the higher second, with hasSecondColor true. With one bit, both sides get that
		/// color. Any bits beyond the second are ignored.
		/// </summary>
		public void SetCardColor(Engine.Components.CardColor cardColor)
		{
			List<Engine.Components.CardColor> individualColors = GetIndividualColorsFromCombined(cardColor);
			// With no matching flag, for example 0, both sides become None.
			Engine.Components.CardColor firstCardColor = individualColors.Count > 0 ? individualColors[0] : Engine.Components.CardColor.None;
			bool hasSecondColor = individualColors.Count > 1;
			Engine.Components.CardColor secondCardColor = hasSecondColor ? individualColors[1] : firstCardColor;
			SetColorViews(firstCardColor, secondCardColor);
			SetColorFactionViews(firstCardColor, secondCardColor, hasSecondColor);

			if (ColorButtonLeft != null)
			{
				ColorButtonLeft.Color = firstCardColor;
			}

			if (ColorButtonRight != null)
			{
				ColorButtonRight.Color = secondCardColor;
			}
		}
		
		
		private void SetColorViews(Engine.Components.CardColor firstCardColor, Engine.Components.CardColor secondCardColor)
		{
			for (int i = 0; i < FirstCardColorViews.Count; ++i) 
			{
				FirstCardColorViews[i].SetCardColor(firstCardColor);
			}
			
			for (int j = 0; j < SecondCardColorViews.Count; ++j) 
			{
				SecondCardColorViews[j].SetCardColor(secondCardColor);
			}
		}

		/// <summary>
		/// Two colors: the left view shows the first and the right shows the second. One color: the
		/// left view is hidden and the right view shows the only color.
		/// </summary>
		private void SetColorFactionViews(Engine.Components.CardColor firstCardColor, Engine.Components.CardColor secondCardColor, bool hasSecondColor)
		{
			if (hasSecondColor) 
			{
				if (LeftCardColorSpriteView != null)
				{
					LeftCardColorSpriteView.gameObject.SetActive(true);
					LeftCardColorSpriteView.SetCardColor(firstCardColor);
				}
				if (RightCardColorSpriteView != null)
				{
					RightCardColorSpriteView.gameObject.SetActive(true);
					RightCardColorSpriteView.SetCardColor(secondCardColor);
				}
			} 
			else 
			{
				if (LeftCardColorSpriteView != null)
				{
					LeftCardColorSpriteView.gameObject.SetActive(false);
				}
				if (RightCardColorSpriteView != null)
				{
					RightCardColorSpriteView.gameObject.SetActive(true);
					RightCardColorSpriteView.SetCardColor(firstCardColor);
				}
			}
		}

		/// <summary>
		/// Keeps each enum member that shares any bit with the combined value. A member whose value
		/// is 0 never matches, because x &amp; 0 is always 0.
		/// </summary>
		private List<Engine.Components.CardColor> GetIndividualColorsFromCombined(Engine.Components.CardColor combinedColor)
		{
			List<Engine.Components.CardColor> outputList = new List<Engine.Components.CardColor>();
			for (int i = 0; i < AllCardColors.Length; ++i) {
				if ((combinedColor & AllCardColors[i]) != 0)
				{
					outputList.Add(AllCardColors[i]);
				}
				
			}
			
			return outputList;
		}

		public void SetRarity(Engine.Components.RarityValue rarityValue, string labelText, string set)
		{
			if (RarityView != null)
			{
				RarityView.SetRarity(rarityValue, labelText, set);
			}
		}

		public void SetAssetLoadingSpinnerVisibility(bool visible)
		{
			if (AssetLoadingSpinnerView != null)
			{
				if (visible) 
				{
					AssetLoadingSpinnerView.Show();
				} 
				else
				{
					AssetLoadingSpinnerView.Hide();
				}
			}
		}

		/// <summary>
		/// These play methods only set triggers, which must exist under these names in the frame's
		/// animator controller; each does nothing when no animator is assigned.
		/// </summary>
		public void PlayFrameUnrevealedAnimation()
		{
			if (FrameAnimator != null)
			{
				FrameAnimator.SetTrigger("UnrevealedTrigger");
			}
		}

		public void PlayFrameRevealAnimation()
		{
			if (FrameAnimator != null)
			{
				FrameAnimator.SetTrigger("RevealTrigger");
			}
		}

		public void PlayFrameRevealedAnimation()
		{
			if (FrameAnimator != null)
			{
				FrameAnimator.SetTrigger("RevealedTrigger");
			}
		}

		/// <summary>
		/// Interaction is disabled and the hiding flag set before anything else, so the panel
		/// ignores taps while it closes. With an animator, onHidden waits for HiddenSignal; AddOnce
		/// removes it after one dispatch. Without an animator, onHidden runs at once.
		/// </summary>
		public void PlayFrameHideAnimation(System.Action onHidden)
		{
			DisableInteration ();
			HideAnimationStarted = true;
			if (FrameAnimator != null)
			{
				HiddenSignal.AddOnce(onHidden);
				FrameAnimator.SetTrigger("HideTrigger");
			}
			else
			{
				onHidden();
			}
		}

		public bool IsHiding()
		{
			return HideAnimationStarted;
		}

		public void PlayFrameBuyAnimation()
		{
			if (FrameAnimator != null)
			{
				FrameAnimator.SetTrigger("BuyTrigger");
			}
		}

		public void PlayFrameSellAnimation()
		{
			if (FrameAnimator != null)
			{
				FrameAnimator.SetTrigger("SellTrigger");
			}
		}

		/// <summary>
		/// Runs when the hide state exits, and releases the one-shot callbacks added by
		/// PlayFrameHideAnimation.
		/// </summary>
		private void OnNewHandler(object sender, global::BravoNor.Common.StateMachineBehaviourListener.AnimatorEventArgs e)
		{
			HiddenSignal.Dispatch();
		}

		public GameObject GetGameObject()
		{
			return gameObject;
		}

		/// <summary>
		/// Renders the count with an "x" prefix, so 3 becomes "x3".
		/// </summary>
		public void SetItemCount(int displayAmt)
		{
			if (CardCountLabel != null) 
			{
				CardCountLabel.text = string.Format("x{0}",displayAmt);
			}
		}

		/// <summary>
		/// CardCountView is already a GameObject, so .gameObject refers to that same object.
		/// </summary>
		public void SetCardCountActive(bool active)
		{
			if (CardCountView != null)
			{
				CardCountView.gameObject.SetActive(active);
			}
		}
	}
}
