/*
 * Switches the header between the hero selection grid and the selected-hero panel. It shows or
 * hides the selected panel and resizes a LayoutElement to the height of whichever panel is active.
 * The Animate methods tween that height with separate time and easing for each direction, while
 * the Snap methods set it at once. ConfigureHeroSelectedPanelFor looks the hero up in HeroConfigs,
 * fills the selected panel and remembers the hero id. Class taps are later mapped to a CardColor
 * and sent through OnHeroColorTappedSignal.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
public class DeckHeaderPanelView : MonoBehaviour
{
	#region Private/internal members
	/// <summary>
	/// Only one resize runs at a time; CancelTween clears this when a tween completes or is
	/// replaced.
	/// </summary>
	LTDescr ResizeTween;
	/// <summary>
	/// Stays null until ConfigureHeroSelectedPanelFor finds a config, and class taps are ignored
	/// while it is null.
	/// </summary>
	string ConfiguredForHero;
	#endregion

	#region Editor shown properties

	[SerializeField]
	public DeckHeaderHeroSelectedPanelView HeroSelectedPanel;

	[SerializeField]
	public DeckHeaderHeroSelectionPanelView HeroSelectionPanel;

	public List<DeckHeaderHeroConfig> HeroConfigs = new List<DeckHeaderHeroConfig>();

	[SerializeField]
	public LayoutElement Sizer;

	[SerializeField]
	public float ShrinkTime;

	[SerializeField]
	public LeanTweenType ShrinkTweenType;

	[SerializeField]
	public float ExpandTime;

	[SerializeField]
	public LeanTweenType ExpandTweenType;

	[SerializeField]
	public bool StartInHeroSelectionMode;

	#endregion


	#region Public signals
	public Signal<CardColor> OnHeroColorTappedSignal = new Signal<CardColor>();
	#endregion

	public void Start()
	{
		// Connect signals
		if (HeroSelectedPanel != null)
		{
			HeroSelectedPanel.OnClassTapped.AddListener(HandleHeroColorTapped);
		}

		if (StartInHeroSelectionMode)
		{
			// Initialize the view right now
			SnapToHeroSelectionPanel();
		}
	}

	#region Private event handlers
	void HandleHeroColorTapped(int colorIndex)
	{
		if (ConfiguredForHero != null)
		{
			var config = FindHeroConfigFor(ConfiguredForHero);
			
			// Index 0 picks LeftColor and any other value picks RightColor, so 1 and 2 both give
			// the right color.
			OnHeroColorTappedSignal.Dispatch(colorIndex == 0 ? config.LeftColor : config.RightColor);
		}
	}
	#endregion

	#region Public transition methods for UI control

	public void AnimateToHeroSelectedPanel()
	{
		// Start changing visibility of each element immediately
		HeroSelectedPanel.SetVisible(true, false);

		// The tween happens with the animations
		DoResizeTween(GetPreferredHeightForHeroSelectedPanel(), ShrinkTime, ShrinkTweenType);
	}

	public void AnimateToHeroSelectionPanel()
	{
		// Start changing visibility of each element immediately
		HeroSelectedPanel.SetVisible(false, false);

		// The tween happens with the animations
		DoResizeTween(GetPreferredHeightForHeroSelectionPanel(), ExpandTime, ExpandTweenType);
	}

	public void SnapToHeroSelectedPanel()
	{
		// Snap set the sub-pieces
		HeroSelectedPanel.SetVisible(true, true);

		// And our size
		SetSizerHeight(GetPreferredHeightForHeroSelectedPanel());
	}

	public void SnapToHeroSelectionPanel()
	{
		// Snap set the sub-pieces
		HeroSelectedPanel.SetVisible(false, true);

		// And our size
		SetSizerHeight(GetPreferredHeightForHeroSelectionPanel());
	}

	/// <summary>
	/// Heights come from each panel's RectTransform sizeDelta.y, which equals the panel's height
	/// only when its anchors don't stretch vertically.
	/// </summary>
	float GetPreferredHeightForHeroSelectedPanel()
	{
		return HeroSelectedPanel.transform.GetComponent<RectTransform>().sizeDelta.y;
	}

	float GetPreferredHeightForHeroSelectionPanel()
	{
		return HeroSelectionPanel.transform.GetComponent<RectTransform>().sizeDelta.y;
	}

	void DoResizeTween(float targetHeight, float time, LeanTweenType tweenType)
	{
		CancelTween();
		// The tween starts from the current preferred height, so reversing mid-transition
		// continues from where the header stands. The earlier tween is cancelled first so that two
		// tweens never write the height at once.
		ResizeTween = TweenFactory.GetInstance().Value(
			gameObject,
			SetSizerHeight,
			Sizer.preferredHeight,
			targetHeight,
			time);
		ResizeTween.tweenType = tweenType;
		ResizeTween.onComplete += CancelTween;
	}

	void SetSizerHeight(float newHeight)
	{
		Sizer.preferredHeight = newHeight;
	}

	void CancelTween()
	{
		if(ResizeTween != null)
		{
			ResizeTween.cancel();
			ResizeTween = null;
		}
	}

	#endregion


	#region Public methods for configuration

	public void ConfigureHeroSelectionPanelForFaction(FactionType faction)
	{
		HeroSelectionPanel.ConfigureViewForFaction(faction);
	}

	public void ConfigureHeroSelectedPanelFor(string heroId, Sprite superpowerCardFace)
	{
		// An unknown id changes nothing and leaves ConfiguredForHero at its previous value.
		var config = FindHeroConfigFor(heroId);
		if (config != null)
		{
			HeroSelectedPanel.SetHeroImage(config.HeroSelectedHeroIcon);
			HeroSelectedPanel.SetHeroColors(config.LeftColor, config.RightColor);
			HeroSelectedPanel.SetSuperpowerCard(superpowerCardFace, config.FactionType);

			ConfiguredForHero = heroId;
		}
	}

	DeckHeaderHeroConfig FindHeroConfigFor(string heroId)
	{
		for (int i = 0; i < HeroConfigs.Count; ++i)
		{
			if(HeroConfigs[i].HeroId == heroId)
			{
				return HeroConfigs[i];
			}
		}
		return null;
	}

	#endregion
}

/// <summary>
/// Per-hero header data, where LeftColor answers class index 0 and RightColor answers every other
/// index.
/// </summary>
[Serializable]
public class DeckHeaderHeroConfig
{
	public string HeroId;
	public FactionType FactionType;
	public CardColor LeftColor;
	public CardColor RightColor;
	public Sprite HeroSelectedHeroIcon;
}
}
