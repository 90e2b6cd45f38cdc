/*
 * A single hero portrait button: it dims when disabled, plays lock and tap animations through its
 * Animator and reports taps through OnTapped.
 */
using BravoNor.Game;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
public class DeckHeaderHeroIconView : MonoBehaviour
{
	[SerializeField]
	public Image HeroIcon;

	[SerializeField]
	public GameObject LockIcon;

	[SerializeField]
	public Dimmer Dimmer;

	[SerializeField]
	public Animator Animator;

	[SerializeField]
	public string LockedAnimTrigger;

	[SerializeField]
	public string ImmediateAnimTrigger;

	[SerializeField]
	public string SelectTapAnimTrigger;

	[SerializeField]
	public float DisabledDimAmount;

	[SerializeField]
	public float DisableDimTime;

	[SerializeField]
	public float EnableDimTime;


	public Signal OnTapped = new Signal();

	public void Awake()
	{
		// On awake, cache the renderers
		Dimmer.ScrapeRenderers();
	}

	public void SetHeroIcon(Sprite image)
	{
		HeroIcon.sprite = image;
	}

	public void SetEnabled(bool enable, bool immediate)
	{
		// Enabled aims for full brightness 1 and disabled for DisabledDimAmount. Immediate sets
		// the dim time to 0; otherwise EnableDimTime or DisableDimTime applies, depending on
		// direction.
		Dimmer.SetTarget(enable ? 1 : DisabledDimAmount);
		Dimmer.DimTime = immediate ? 0 : enable ? EnableDimTime : DisableDimTime;
	}

	public void SetLocked(bool locked, bool immediate)
	{
		// LockedAnimTrigger is written with SetBool, so the animator parameter it names must be a
		// bool, not a trigger.
		Animator.SetBool(LockedAnimTrigger, locked);
		if (immediate)
		{
			Animator.SetTrigger(ImmediateAnimTrigger);
		}
	}

	public void PlaySelectTap()
	{
		Animator.SetTrigger(SelectTapAnimTrigger);
	}


	#region UI Callbacks / Other Hooks

	public void HandleButtonTapped()
	{
		OnTapped.Dispatch();
	}

	/// <summary>
	/// Parameterless, always-animated forms of SetEnabled.
	/// </summary>
	public void AnimateDimmerToDisabled()
	{
		SetEnabled(false,false);
	}

	public void AnimateDimmerToEnabled()
	{
		SetEnabled(true,false);
	}

	#endregion

}
}
