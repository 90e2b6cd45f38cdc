/*
 * A hero picker grid for one faction. It builds one icon per hero of that faction from
 * HeroIconMapping, splits the icons between a top and a bottom row, and reports taps by hero id
 * through OnHeroIconTapped. Icons are copies of a template that Awake hides.
 * ConfigureViewForFaction destroys the previous icons and rebuilds the list, so any per-hero state
 * set earlier must be applied again. State calls find their record by linear search on hero id,
 * and unknown ids do nothing.
 */
using System.Collections.Generic;
using BravoNor.Common;
using strange.extensions.signal.impl;
using UnityEngine;
using BravoNor.Engine;

namespace BravoNor.UI
{
public class DeckHeaderHeroSelectionPanelView : MonoBehaviour
{
	public enum HeroIconState
	{
		Enabled,
		Disabled,
		Locked
	}

	class HeroIconViewState
	{
		public string HeroId;
		public HeroIconState IconState;
		public DeckHeaderHeroIconView View;
	}

	#region Editor-exposed properties

	[SerializeField]
	public GameObject PlantBackground;

	[SerializeField]
	public GameObject ZombieBackground;

	[SerializeField]
	public GameObject TopHeroRow;

	[SerializeField]
	public GameObject BottomHeroRow;

	[SerializeField]
	public int NumIconsPerRow;

	[SerializeField]
	public DeckHeaderHeroIconView HeroIconTemplate;

	[SerializeField]
	public HeroCollectionIconMapping HeroIconMapping;
	#endregion


	#region Public signals
	public Signal<string> OnHeroIconTapped = new Signal<string>();
	#endregion

	#region Private fields
	readonly List<HeroIconViewState> HeroIcons = new List<HeroIconViewState>();
	/// <summary>
	/// Once set, nothing in this class clears it, so taps stay ignored from then on.
	/// </summary>
	bool InteractionDisabled = false;
	#endregion

	#region Init and Configuration

	public void Awake()
	{
		// Disable the template
		if (HeroIconTemplate != null)
		{
			HeroIconTemplate.gameObject.SetActive(false);
		}
	}

	public void ConfigureViewForFaction(FactionType faction)
	{
		var plantsVisible = faction == FactionType.Plants;
		PlantBackground.SetActive(plantsVisible);
		ZombieBackground.SetActive(!plantsVisible);

		ClearIcons();

		// Collect the shared resources for the faction
		for (int i = 0; i < HeroIconMapping.HeroConfigs.Count; ++i)
		{
			var config = HeroIconMapping.HeroConfigs[i];
			if (config.FactionType == faction)
			{
				AddIcon(config.HeroId, config.Icon);
			}
		}
	}

	void ClearIcons()
	{
		for (int i = 0; i < HeroIcons.Count; ++i)
		{
			Destroy(HeroIcons[i].View.gameObject);
		}
		HeroIcons.Clear();
	}

	void AddIcon(string heroId, Sprite icon)
	{
		// Add to the controlled list
		var view = CreateHeroIconView();
		// This uses the count before the icon is added: with NumIconsPerRow 4, icons 0–3 go in the
		// top row and every later icon in the bottom row, which has no limit.
		var parent = HeroIcons.Count >= NumIconsPerRow ? BottomHeroRow : TopHeroRow;
		view.transform.SetParent(parent.transform, false);

		// Connect and listen
		view.OnTapped.AddListener(() => HandleHeroIconTapped(heroId));

		// Set the view state
		view.SetHeroIcon(icon);

		// Add the UI handle
		view.GetComponent<AutomationFindable>().AutomationId = "HeroIcon_" + heroId.ToLower();
		// These GetComponent calls rely on CreateHeroIconView having added AutomationFindable to
		// the root, its HeroIcon and its LockIcon. Ids are lowercased, so hero id "Abc" gives
		// "HeroImage_abc".
		view.HeroIcon.GetComponent<AutomationFindable>().AutomationId = "HeroImage_" + heroId.ToLower();

		// Keep track of it (do this last, for easier lookups during setup)
		HeroIcons.Add(new HeroIconViewState()
		{
			HeroId = heroId,
			IconState = HeroIconState.Enabled,
			View = view,
		});
	}

	public void SetIconState(string heroId, HeroIconState state, bool immediate)
	{
		var found = FindHeroIconViewState(heroId);
		if (found == null)
		{
			return;
		}

		found.IconState = state;

		// Disabled and Locked both dim the icon, but only Locked turns the lock animation on. The
		// lock icon's automation id is renamed to match the new state.
		switch (state)
		{
			case HeroIconState.Disabled:
				found.View.SetEnabled(false, immediate);
				found.View.SetLocked(false, immediate);
				found.View.LockIcon.gameObject.GetComponent<AutomationFindable>().AutomationId = "LockIcon_Disabled";
				break;
			case HeroIconState.Enabled:
				found.View.SetEnabled(true, immediate);
				found.View.SetLocked(false, immediate);
				found.View.LockIcon.gameObject.GetComponent<AutomationFindable>().AutomationId = "LockIcon_Enabled";
				break;
			case HeroIconState.Locked:
				found.View.SetEnabled(false, immediate);
				found.View.SetLocked(true, immediate);
				found.View.LockIcon.gameObject.GetComponent<AutomationFindable>().AutomationId = "LockIcon_Locked";
				break;
		}
	}


	public void SetHeroProgressBarState(string heroId, float withoutWildShardProgress, float progress, int total)
	{
		var found = FindHeroIconViewState(heroId);
		if(found == null)
		{
			return;
		}
		
		// A direct cast, which throws InvalidCastException unless the views built from the
		// template are HeroIconWithLevelView.
		var heroView = (HeroIconWithLevelView) found.View;
		heroView.SetProgress(withoutWildShardProgress, progress, total);
	}
	#endregion

	public void DisableUserInteraction()
	{
		InteractionDisabled = true;
	}

	#region Event Handlers

	void HandleHeroIconTapped(string heroId)
	{
		// Ignore if we're disabled
		if (InteractionDisabled) return;

		var found = FindHeroIconViewState(heroId);
		// Only enabled icons play the tap animation, but the signal is sent for disabled, locked
		// and unknown ids too, so listeners must check the state themselves.
		if (found != null && found.IconState == HeroIconState.Enabled)
		{
			found.View.PlaySelectTap();
		}
		OnHeroIconTapped.Dispatch(heroId);
	}
	#endregion

	#region Utilities

	DeckHeaderHeroIconView CreateHeroIconView()
	{
		// Instantiate copies the inactive template, so the copy has to be activated.
		// AutomationFindable is added here so later GetComponent lookups find it.
		var newObject = Instantiate(HeroIconTemplate);
		newObject.gameObject.SetActive(true);
		newObject.gameObject.AddComponent<AutomationFindable>();
		newObject.HeroIcon.gameObject.AddComponent<AutomationFindable>();
		newObject.LockIcon.gameObject.AddComponent<AutomationFindable>();
		return newObject;
	}

	HeroIconViewState FindHeroIconViewState(string heroId)
	{
		for (int i = 0; i < HeroIcons.Count; ++i)
		{
			if (HeroIcons[i].HeroId == heroId)
			{
				return HeroIcons[i];
			}
		}
		return null;
	}
	#endregion
}
}
