/*
 * Presents the hero inspection screen: hero name, current level, shard cost widgets, two progress
 * bars and an upgrade button, plus close and upgrade signals that the mediator listens to. Three
 * states (max level, needs more shards, ready to upgrade) switch inspector-assigned object lists
 * and the button's interactability. The costs panel is built once in Awake from a group prefab and
 * a pooler, and UpdateCosts clears and rebuilds its items from the consumption dictionary on every
 * call. AttachHero parents the loaded avatar under a preview transform and applies per-hero offset
 * and scale nudges to that transform.
 */
using System.Collections.Generic;
using BravoNor.CardInspection;
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.Inventory;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using strange.framework.api;
using UnityEngine;
using UnityEngine.UI;


namespace BravoNor.HeroLevel
{
  public class HeroInspectionView : ScreenView<HeroInspectionContext>
	{
	  [Inject]
	  public LocalizationMapper LocalizationMapper { private get; set;}
	  
	  public Transform HeroPreviewPosition;
	  /// <summary>
	  /// Base avatar scale, multiplied by a matching nudge's Scale in GetScaleForHero.
	  /// </summary>
	  public float AttachedHeroScale;
	  public TMPro.TextMeshProUGUI HeroName;
	  public TMPro.TextMeshProUGUI CurrentLevelText;
	  public TMPro.TextMeshProUGUI UpgradeButtonText;
	  public HeroesButton UpgradeButton;
	  public HeroesProgressBar NonWildShardsProgressBar;
	  public HeroesProgressBar TotalShardsProgressBar;
	  public GameObject CostsContainer;
	  public CardCollectionHeroShardGroupView CostsGroupPrefab;
	  public SoundManager.AudioAuxType AudioAuxType;
	  /// <summary>
	  /// Looked up by HeroId with List.Find, so the first matching entry wins; a hero without an
	  /// entry gets zero offset and AttachedHeroScale.
	  /// </summary>
	  public List<HeroInspectionPanelAvatarNudge> HeroSpecificPositioning = new List<HeroInspectionPanelAvatarNudge>();

	  /// <summary>
	  /// Every Show* method first deactivates all three lists and then activates one, so an object
	  /// listed in several lists ends active only if the chosen state's list includes it.
	  /// </summary>
	  public List<GameObject> ShowInMaxLevelReached;
	  public List<GameObject> ShowInNeedsMoreShards;
	  public List<GameObject> ShowInReadyToUpgrade;
	  
	  /// <summary>
	  /// Dispatched by RequestClose and RequestUpgrade; the mediator adds its listeners in
	  /// OnRegister and removes them in OnRemove.
	  /// </summary>
	  public Signal CloseRequestedSignal = new Signal();
	  public Signal UpgradeRequestedSignal = new Signal();

	  private CardCollectionHeroShardGroupView CostsGroupView;
	  private DelegateBasedFancyPanelPooler CostsItemPooler;
	  private readonly List<FancyHeroShardWidgetItem> HeroShardItems =
		  new List<FancyHeroShardWidgetItem>();

	  /// <summary>
	  /// CostsGroupView and CostsItemPooler are only created in SetupCostsPanel, and UpdateCosts
	  /// and ClearAllHeroShardItems dereference them.
	  /// </summary>
	  protected override void Awake()
	  {
		base.Awake();
		SetupCostsPanel();
	  }

	  protected override void Start()
	  {
		base.Start();
		// HeroName is optional; when unassigned the name is simply not shown.
		if (HeroName != null)
		{
		  HeroName.text = Context.HeroName;
		}
	  }

	  public void RequestClose()
	  {
		CloseRequestedSignal.Dispatch();
	  }
	  
	  public void RequestUpgrade()
	  {
		UpgradeRequestedSignal.Dispatch();
	  }
	  
	  /// <summary>
	  /// Both blocking states disable the upgrade button, so RequestUpgrade can only come from the
	  /// ready state's button.
	  /// </summary>
	  public void ShowMaxLevelReached()
	  {
		UpgradeButton.interactable = false;
		DeactivateAllConditionalGameObjects();
		SetActiveOnAll(ShowInMaxLevelReached, true);
	  }

	  public void ShowNeedsMoreShards()
	  {
		UpgradeButton.interactable = false;
		DeactivateAllConditionalGameObjects();
		SetActiveOnAll(ShowInNeedsMoreShards, true);
	  }

	  /// <summary>
	  /// Here the button is enabled after the conditional objects are switched.
	  /// </summary>
	  public void ShowReadyToUpgrade()
	  {
		DeactivateAllConditionalGameObjects();
		SetActiveOnAll(ShowInReadyToUpgrade, true);
		UpgradeButton.interactable = true;
	  }

	  private void DeactivateAllConditionalGameObjects()
	  {
		SetActiveOnAll(ShowInMaxLevelReached, false);
		SetActiveOnAll(ShowInNeedsMoreShards, false);
		SetActiveOnAll(ShowInReadyToUpgrade, false);
	  }

	  private void SetActiveOnAll(IEnumerable<GameObject> gameObjects, bool isActive)
	  {
		foreach (var go in gameObjects)
		{
		  go.SetActive(isActive);
		}
	  }

	  /// <summary>
	  /// The translated string is a format whose argument {0} receives the level, e.g. 5.
	  /// </summary>
	  public void SetCurrentLevel(int currentLevel)
	  {
		if (CurrentLevelText == null)
		{
			return;
		}

		var baseString = LocalizationMapper.TranslateString("HERO_INSPECTION_CURRENT_HERO_LEVEL");
		var translatedString = string.Format(baseString, currentLevel);
		CurrentLevelText.text = translatedString;
	  }

	  public void SetupCostsPanel()
	  {
		// SetParent keeps the world transform by default, so the local scale is reset to one
		// afterwards to inherit the container's scale.
		CostsGroupView = Instantiate<CardCollectionHeroShardGroupView>(CostsGroupPrefab);
		CostsGroupView.gameObject.transform.SetParent(CostsContainer.transform);
		CostsGroupView.transform.localScale = Vector3.one;

		// The pooler works on the group prefab's shard prefab, and its setup, grab and return
		// callbacks are empty, so pooled items get no extra handling here.
		var prefab = CostsGroupPrefab.HeroShardPrefab.GetComponent<RectTransform>();
		CostsItemPooler = new DelegateBasedFancyPanelPooler(
			prefab,
			arg =>
			{
			}, // Setup
			arg =>
			{
			}, // Grab
			arg =>
			{
			} // Return
		);
	  }

	  /// <summary>
	  /// Clearing first makes repeated calls replace the shard items rather than add to them.
	  /// </summary>
	  public void UpdateCosts(
		  HeroLevelCostProgress costProgress,
		  IDictionary<Currency, int> willConsume)
	  {
		ClearAllHeroShardItems();
		HeroShardItems.Clear();
		
		UpdateShardCosts(willConsume);
		UpdateProgressBar(costProgress);
		UpdateButtonText(costProgress);
	  }

	  private void UpdateShardCosts(IEnumerable<KeyValuePair<Currency, int>> willConsume)
	  {
		foreach (var cost in willConsume)
		{
		  // INVALID entries produce no widget.
		  if (cost.Key == Currency.INVALID)
		  {
			continue;
		  }

		  // Each remaining currency gets one widget, tracked in HeroShardItems and added to the
		  // panel.
		  var config = CreateConfigForHeroShardItem(cost.Key, cost.Value);
		  var shardItem = CreateHeroShardItem(config);
		  HeroShardItems.Add(shardItem);
		  AddHeroShardItem(shardItem);
		}
	  }

	  /// <summary>
	  /// Both bars share TotalShardsRequiredForLevel as maximum; e.g. 10 required, 7 available and
	  /// 4 non-wild to consume gives 7/10 and 4/10.
	  /// </summary>
	  private void UpdateProgressBar(HeroLevelCostProgress costProgress)
	  {
		TotalShardsProgressBar.SetProgress(
			costProgress.TotalShardsAvailableForLevel,
			costProgress.TotalShardsRequiredForLevel);

		NonWildShardsProgressBar.SetProgress(
			costProgress.NonWildShardsToBeConsumedForLevel,
			costProgress.TotalShardsRequiredForLevel);
	  }

	  /// <summary>
	  /// With gold required, e.g. 200, the amount fills the format's {0}; with zero or less the
	  /// text without gold is used unformatted.
	  /// </summary>
	  private void UpdateButtonText(HeroLevelCostProgress costProgress)
	  {
		if (UpgradeButtonText == null)
		{
			return;
		}

		if (costProgress.TotalGoldRequiredForLevel > 0)
		{
			var baseString = LocalizationMapper.TranslateString("HERO_INSPECTION_UPGRADE_BUTTON_WITH_GOLD");
			var translated = string.Format(baseString, costProgress.TotalGoldRequiredForLevel);
			UpgradeButtonText.text = translated;
		}
		else
		{
			var baseString = LocalizationMapper.TranslateString("HERO_INSPECTION_UPGRADE_BUTTON_WITHOUT_GOLD");
			UpgradeButtonText.text = baseString;
		}
	  }

	  private FancyHeroShardWidgetData CreateConfigForHeroShardItem(Currency currency, int quantity)
	  {
		var config = new FancyHeroShardWidgetData
		{
			HeroShardId = currency,
			Count = quantity,
			Showing = true
		};
		return config;
	  }

	  public FancyHeroShardWidgetItem CreateHeroShardItem(FancyHeroShardWidgetData viewData)
	  {
		var item = new FancyHeroShardWidgetItem(viewData, CostsItemPooler);
		
		return item;
	  }
	  
	  public FancyPanelItemHandle AddHeroShardItem(FancyPanelItem heroShardItem)
	  {
		return CostsGroupView.AddItem(heroShardItem);
	  }

	  public void ClearAllHeroShardItems()
	  {
		var fancyPanel = CostsGroupView.GetFancyPanel();
		fancyPanel.Clear();
	  }

	  public void AttachHero(HeroAvatarView hero)
	  {
		var go = hero.GetGameObject();
		
		// Passing false keeps the avatar's local position, rotation and scale, so it sits relative
		// to the preview point; its renderer sorting layer then follows the preview object's
		// canvas camera setup.
		go.transform.SetParent(HeroPreviewPosition, false);
		UIUtilities.SetRendererSortingLayerFromCanvasCameraSetter(go, HeroPreviewPosition.gameObject);

		var heroId = GetContext().HeroId;
		var offset = GetOffsetForHero(heroId);
		// The nudge moves and scales the preview transform itself rather than the avatar, and its
		// z is always set to zero.
		HeroPreviewPosition.localPosition = new Vector3(offset.x, offset.y, 0);
		HeroPreviewPosition.localScale = Vector3.one * GetScaleForHero(heroId);
	  }

	  private Vector2 GetOffsetForHero(string heroId)
	  {
		var nudge = HeroSpecificPositioning.Find(arg => arg.HeroId == heroId);

		return nudge == null
			? Vector2.zero
			: nudge.Offset;
	  }

	  /// <summary>
	  /// For example, AttachedHeroScale 2 with a nudge Scale of 1.5 gives 3.
	  /// </summary>
	  private float GetScaleForHero(string heroId)
	  {
		var nudge = HeroSpecificPositioning.Find(arg => arg.HeroId == heroId);

		return nudge == null
			? AttachedHeroScale 
			: AttachedHeroScale * nudge.Scale;

	  }
	}
}
