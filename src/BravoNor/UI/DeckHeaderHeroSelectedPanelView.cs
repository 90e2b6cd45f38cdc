/*
 * Shows the chosen hero. It sets the portrait, tints and swaps the class artwork for the hero's
 * two card colors, and renders the superpower card on the main card and on every card in a stack.
 * Visibility follows an Animator bool, and an extra trigger is fired for immediate changes. Taps
 * go out through three signals: the superpower card after a bounce, the hero, and a class index
 * supplied by the caller. Color artwork comes from ColorIcons, which must hold an entry for every
 * color passed in.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Game;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
public class DeckHeaderHeroSelectedPanelView : MonoBehaviour
{
	[SerializeField]
	public CollectionCardFrameView SuperpowerCard;

	[SerializeField]
	public List<CollectionCardFrameView> SuperpowerCardStack;

	[SerializeField]
	public Image HeroImage;

	[SerializeField]
	public List<Image> ClassColoredImagesLeft;

	[SerializeField]
	public List<Image> ClassColoredImagesRight;

	[SerializeField]
	public List<Image> ClassBackgroundImagesLeft;

	[SerializeField]
	public List<Image> ClassBackgroundImagesRight;

	[SerializeField]
	public Image ClassImageLeft;

	[SerializeField]
	public Image ClassImageRight;

	[SerializeField]
	public ScriptableObjectColorScheme ColorScheme;

	[SerializeField]
	public Animator Animator;

	[SerializeField]
	public string VisibleAnimParameter;

	[SerializeField]
	public string ImmediateAnimTrigger;

	public Signal OnSuperpowerCardTapped = new Signal();

	public Signal<int> OnClassTapped = new Signal<int>();

	public Signal OnHeroTapped = new Signal();

	public List<DeckHeaderColorIconConfig> ColorIcons = new List<DeckHeaderColorIconConfig>();

	public void Awake()
	{
		SuperpowerCard.OnCardTapped.AddListener(HandleSuperpowerCardTapped);
	}

	public void SetVisible(bool visible, bool immediate)
	{
		Animator.SetBool(VisibleAnimParameter, visible);
		if(immediate)
		{
			Animator.SetTrigger(ImmediateAnimTrigger);
		}
	}

	#region Public Methods to change visible content

	/// <summary>
	/// The left config is looked up before anything changes, but the right one only after the left
	/// side is applied. An unknown right color therefore throws with the left side already updated.
	/// </summary>
	public void SetHeroColors(CardColor leftColor, CardColor rightColor)
	{
		var leftColorValue = ColorScheme.GetVisualColorForCardColor(leftColor);
		var leftConfig = GetConfigForColor(leftColor);
		for (int i = 0; i < ClassColoredImagesLeft.Count; ++i)
		{
			var image = ClassColoredImagesLeft[i];
			image.color = leftColorValue;
		}
		for (int i = 0; i < ClassBackgroundImagesLeft.Count; ++i)
		{
			var image = ClassBackgroundImagesLeft[i];
			image.sprite = leftConfig.BackgroundIcon;
		}
		ClassImageLeft.sprite = leftConfig.Icon;

		var rightColorValue = ColorScheme.GetVisualColorForCardColor(rightColor);
		var rightConfig = GetConfigForColor(rightColor);
		for (int i = 0; i < ClassColoredImagesRight.Count; ++i)
		{
			var image = ClassColoredImagesRight[i];
			image.color = rightColorValue;
		}
		for (int i = 0; i < ClassBackgroundImagesRight.Count; ++i)
		{
			var image = ClassBackgroundImagesRight[i];
			image.sprite = rightConfig.BackgroundIcon;
		}
		ClassImageRight.sprite = rightConfig.Icon;
	}

	public void SetHeroImage(Sprite heroImage)
	{
		HeroImage.sprite = heroImage;
	}

	public void SetSuperpowerCard(Sprite cardImage, FactionType faction)
	{
		CollectionCardFrameViewConfiguration config;
		// Only these fields are set; every other configuration field keeps its default. The same
		// config goes to the main card and to each stack card, so they match.
		config = new CollectionCardFrameViewConfiguration
		{
			Faction = faction,
			Rarity = RarityValue.R0,
			IsFighter = false,
			IsPower = true,
			CardFace = cardImage
		};
		config.Apply(SuperpowerCard);
		for (int i = 0; i < SuperpowerCardStack.Count; ++i)
		{
			config.Apply(SuperpowerCardStack[i]);
		}
	}

	#endregion


	#region UI Callbacks / Other Hooks

	void HandleSuperpowerCardTapped()
	{
		// Do a little bounce anim
		SuperpowerCard.AnimLittleBounce();
		OnSuperpowerCardTapped.Dispatch();
	}

	public void HandleHeroTapped()
	{
		OnHeroTapped.Dispatch();
	}

	public void HandleClassTapped(int classIndex)
	{
		// The index is passed on unchanged; DeckHeaderPanelView reads 0 as the left color and any
		// other value as the right.
		OnClassTapped.Dispatch(classIndex);
	}

	/// <summary>
	/// A linear search that returns the first match, so any later entry with the same color is
	/// never used.
	/// </summary>
	DeckHeaderColorIconConfig GetConfigForColor(CardColor color)
	{
		for (int i = 0; i < ColorIcons.Count; i++)
		{
			if (color == ColorIcons[i].Color)
			{
				return ColorIcons[i];
			}
		}
		throw new ArgumentOutOfRangeException("color", color, "Unknown color parameter for FindConfigForColor");
	}

	#endregion

}
}
