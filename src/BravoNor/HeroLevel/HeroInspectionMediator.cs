/*
 * Drives the hero inspection screen by connecting its view to the level-up cost service and the
 * level-up signal. On register it subscribes to the view's close and upgrade signals, starts the
 * async avatar load, fetches next-level costs and configures the view from them. Upgrade runs a
 * chain of checks before dispatching a level-up request, whose completion callback re-fetches
 * costs and reconfigures the view. CurrentLevelUpInfo is the shared state: UpdateCosts must fill
 * it before ConfigureView or Upgrade read it. On remove it unsubscribes, cancels a pending avatar
 * load and unloads the hero asset.
 */
using System;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Inventory;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.HeroLevel
{
  public class HeroInspectionMediator : Mediator
  {
	[Inject]
	public HeroInspectionView View {private get; set;}
	[Inject]
	public HeroViewFromGuidFactory HeroViewFromGuidFactory {private get; set;}
	[Inject]
	public ResourceLoader ResourceLoader {private get; set;}
	[Inject]
	public ScreenLoader ScreenLoader {private get; set;}
	[Inject]
	public HeroLevelCostsService HeroLevelCostsService {private get; set;}
	[Inject]
	public LevelUpHeroSignal LevelUpHeroSignal {private get; set;}
	[Inject]
	public NimbleNetwork NimbleNetwork {private get; set;}
	[Inject]
	public ShowGenericErrorMessageBoxSignal ShowGenericErrorMessageBoxSignal {private get; set;}
	[Inject]
	public SoundManagerInterface SoundManager {private get; set;}
	[Inject]
	public ChannelLogger ChannelLogger {private get; set;}

	/// <summary>
	/// Costs for the hero's next level, replaced on each UpdateCosts; a null NextLevelCosts means
	/// there is no next level.
	/// </summary>
	private HeroLevelInfo CurrentLevelUpInfo;
	private GameObject AvatarGameObject;
	/// <summary>
	/// Set to null in HandleHeroCreated, so it is non-null only while the avatar load is still
	/// pending.
	/// </summary>
	private ResourceLoadRequest ActiveResourceLoadRequest;

	public override void OnRegister()
	{
	  View.CloseRequestedSignal.AddListener(Close);
	  View.UpgradeRequestedSignal.AddListener(Upgrade);

	  // The avatar arrives later through HandleHeroCreated, while costs and view state below are
	  // set synchronously.
	  ActiveResourceLoadRequest = BeginHeroResourceLoadRequest();

	  // Must precede ConfigureView, which dereferences CurrentLevelUpInfo without a null check.
	  UpdateCosts();
	  ConfigureView();
	}

	public override void OnRemove()
	{
	  View.CloseRequestedSignal.RemoveListener(Close);
	  View.UpgradeRequestedSignal.RemoveListener(Upgrade);

	  // Acts only on a load still pending; once HandleHeroCreated has run the field is null and
	  // nothing is cancelled.
	  CancelActiveResourceLoadRequest();
	  
	  // Unloads by the context's asset id whether or not the avatar finished loading.
	  UnloadAttachedHero();
	}

	private void UpdateCosts()
	{
	  CurrentLevelUpInfo =
		  HeroLevelCostsService.GetCostsForNextLevelUpgrade(
			  View.GetContext().HeroId);

	  ChannelLogger.LogDebug("PERSISTENCE", $"Updated level up info: {CurrentLevelUpInfo}");
	}

	private void ConfigureView()
	{
	  View.SetCurrentLevel(CurrentLevelUpInfo.CurrentLevel);
	  
	  // At max level the cost widgets, progress bars and button text are left untouched.
	  if (CurrentLevelUpInfo.NextLevelCosts == null)
	  {
		View.ShowMaxLevelReached();
	  }
	  else
	  {
		View.UpdateCosts(
			CurrentLevelUpInfo.NextLevelCosts.Progress,
			CurrentLevelUpInfo.NextLevelCosts.WillConsume);

		// The state depends only on shard counts; a gold shortage still shows ready-to-upgrade and
		// is caught in Upgrade via IsOnlyShortGold.
		if (NeedsMoreShards())
		{
		  View.ShowNeedsMoreShards();
		}
		else
		{
		  View.ShowReadyToUpgrade();
		}
	  }
	}

	/// <summary>
	/// For example, 8 available and 10 required gives true; 10 and 10 gives false.
	/// </summary>
	private bool NeedsMoreShards()
	{
	  return CurrentLevelUpInfo.NextLevelCosts.Progress.TotalShardsAvailableForLevel <
		  CurrentLevelUpInfo.NextLevelCosts.Progress.TotalShardsRequiredForLevel;
	}

	/// <summary>
	/// For example, {"gold": 50} gives true, while {"gold": 50} plus any other key, or an empty
	/// dictionary, gives false.
	/// </summary>
	private bool IsOnlyShortGold(System.Collections.Generic.IDictionary<string, int> shortages)
	{
	  return shortages.Count == 1 && shortages.ContainsKey("gold");
	}
	
	/// <summary>
	/// Checks run in order: missing cost info is logged and ignored, a gold-only shortage shows its
	/// message before the network is checked, then the network must be up, and only an empty
	/// shortage set dispatches.
	/// </summary>
	private void Upgrade()
	{
	  if (CurrentLevelUpInfo == null || CurrentLevelUpInfo.NextLevelCosts == null)
	  {
		ChannelLogger.LogError(
			"PERSISTENCE",
			$"Unexpected attempt to upgrade hero: {View.GetContext().HeroId} from level: {(CurrentLevelUpInfo == null ? "unknown" : CurrentLevelUpInfo.CurrentLevel.ToString())} with no next level cost info");

		return;
	  }

	  var nextLevelCosts = CurrentLevelUpInfo.NextLevelCosts;
	  if (IsOnlyShortGold(nextLevelCosts.Shortages))
	  {
		ShowNotEnoughGoldMessaging();
		return;
	  }

	  if (!NimbleNetwork.IsNetworkStatusOk())
	  {
		ShowGenericErrorMessageBoxSignal.Dispatch(
			new GenericErrorMessageBoxParameters
			{
			  MessageText = "INTERNET_REQUIRED_TO_USE_FEATURE"
			});

		return;
	  }

	  // Any shortage left here involves something other than gold alone, so it is logged rather
	  // than dispatched.
	  if (nextLevelCosts.Shortages.Count == 0)
	  {
		DispatchLevelUpHero(nextLevelCosts);
	  }
	  else
	  {
		ChannelLogger.LogError(
			"PERSISTENCE",
			$"Unexpected attempt to upgrade hero: {View.GetContext().HeroId} with shortages. HeroLevelInfo: {CurrentLevelUpInfo}");
	  }
	}

	/// <summary>
	/// Requests one level at a time, e.g. FromLevel 3 and ToLevel 4, with the previously computed
	/// WillConsume as the expected costs.
	/// </summary>
	private void DispatchLevelUpHero(HeroLevelCostInfo nextLevelCosts)
	{
	  LevelUpHeroSignal.Dispatch(
		  new LevelUpHeroRequest
		  {
			HeroId = View.GetContext().HeroId,
			ExpectedCosts = nextLevelCosts.WillConsume,
			FromLevel = CurrentLevelUpInfo.CurrentLevel,
			ToLevel = CurrentLevelUpInfo.CurrentLevel + 1,
			OnCompletionTrueMeansSucceeded = HandleLevelUpCompleted
		  });
	  
	}

	/// <summary>
	/// Success and failure both re-read costs and reconfigure the view so level and shards match
	/// the inventory after the attempt.
	/// </summary>
	private void HandleLevelUpCompleted(bool succeeded)
	{
	  if (!succeeded)
	  {
		// Reconfirm everything looks alright to the user.
		ShowSomethingWentWrongMessage();
	  }
	  
	  UpdateCosts();
	  ConfigureView();
	}

	private void ShowSomethingWentWrongMessage()
	{
	  ShowGenericErrorMessageBoxSignal.Dispatch(new GenericErrorMessageBoxParameters
	  {
		MessageText = "HERO_INSPECTION_UPGRADE_FAILED",
	  });
	}

	private void ShowNotEnoughGoldMessaging()
	{
	  ShowGenericErrorMessageBoxSignal.Dispatch(new GenericErrorMessageBoxParameters
	  {
		MessageText = "Sorry, not enough gold. Go play some games and get some more. Not localized, since this should be replaced with an option to buy the gold.",
		MessageAlreadyLocalized = true
	  });
	}

	private void Close()
	{
	  ScreenLoader.PopScreenByName("HeroInspection");
	}

	private ResourceLoadRequest BeginHeroResourceLoadRequest()
	{
	  return HeroViewFromGuidFactory.CreateAvatarAsync(
		  View.GetContext().HeroConfig.AssetId,
		  view => { HandleHeroCreated(view); },
		  null);
	}

	/// <summary>
	/// Clears the pending request first, then attaches the avatar to the view and makes it audible.
	/// </summary>
	private void HandleHeroCreated(HeroAvatarView view)
	{
	  ActiveResourceLoadRequest = null;

	  AvatarGameObject = view.GetGameObject();
	  view.PlaySelectScreenAnimation();

	  View.AttachHero(view);

	  SetAudioForAvatar(AvatarGameObject, true);
	}

	/// <summary>
	/// Audible maps to aux value 1 and silent to 0 on the view's AudioAuxType; a null object is
	/// skipped.
	/// </summary>
	private void SetAudioForAvatar(GameObject heroGo, bool audible)
	{
	  if (heroGo != null)
	  {
		SoundManager.SetAudioAux(heroGo, audible ? 1 : 0, View.AudioAuxType);
	  }
	}

	private void CancelActiveResourceLoadRequest()
	{
	  if (ActiveResourceLoadRequest != null)
	  {
		ActiveResourceLoadRequest.Cancel();
	  }
	}

	private void UnloadAttachedHero()
	{
	  ResourceLoader.UnloadAsset(View.GetContext().HeroConfig.AssetId);
	}
  }
}
