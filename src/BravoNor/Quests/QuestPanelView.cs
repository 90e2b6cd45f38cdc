/*
 * Displays one quest panel: title, description, faction background, reward tier icons in a grid,
 * and a progress bar with "x / y" text. Collect and refresh presses are re-raised as signals.
 * SetConfig must run before PopulateData or the placeholder variants, because icons, backgrounds
 * and tier sprites come from the config. PopulateData rebuilds the icons and progress on every
 * call. PopulateAsRefreshing and PopulateAsTimerPanel hide the active elements and blank the
 * texts, and the timer variant also shows its timer. Progress accepts an int count or a tweened
 * float, and both cap the bar at full.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Quests
{
    public class QuestPanelView : View
    {
        [System.Serializable]
        public class DataArgs
        {
            public string Title;
            public string Description;
            public FactionType Faction;
            public List<int> RewardTiers;
            public QuestReward  Reward;
            public int Progress;
            public int Goal;
            public bool IsNewQuest;
        }

        public Image BackgroundImage;
        public GameObject RefreshButton;
        public GameObject CollectButton;
        /// <summary>
        /// Sent with the refresh and update signals so listeners know which panel raised them.
        /// </summary>
        public int Index { get; internal set; }

        [Header("Details")]
        public TextMeshProUGUI TitleText;
        public TextMeshProUGUI DescriptionText;
        public GameObject NewMarker;

        [Header("Reward Panel")]
        public GameObject RewardPanel;
        public RectTransform RewardGrid;
        
        [Header("Progress Panel")]
        public GameObject TimerPanel;
        public TextMeshProUGUI TimeLeftText;
        public TextMeshProUGUI TimerTitle;
        public GameObject ProgressPanel;
        public TextMeshProUGUI ProgressText;
        public RectTransform ProgressBarTransform;
        
        [Header("Quest Step")]
        public GameObject QuestStepPanel;
        public Image QuestStepImage;
        public TextMeshProUGUI QuestStepIndexText;
        
        [System.NonSerialized]
        public readonly List<QuestPanelRewardIconView> RewardIconViews = new List<QuestPanelRewardIconView>();
        
        private QuestPanelConfig Config;
        
        public Signal<int> RefreshButtonPressedSignal = new Signal<int>();
        public Signal CollectButtonPressedSignal = new Signal();
        
        [System.NonSerialized]
        public int GoalProgress;
        [System.NonSerialized]
        public int GoalTotal;
        
        
        public List<GameObject> ActiveElements;//These get turned off when switching to a comming-soon panel
        public List<GameObject> TimerDisplayElements;
        
        [HideInInspector]
        public Animator Animator;
        [HideInInspector]
        public StateMachineBehaviourListener StateMachineBehaviourListener;
        
        [Header("Quest Progression")]
        public float ProgressTweenTime = 0.5f;

        public LeanTweenType ProgressTweenType = LeanTweenType.easeInOutQuad;
        public float CollectTweenTime = 0.25f;

        public float CollectFadeTime = 0.15f;

        public LeanTweenType CollectTweenType = LeanTweenType.easeOutQuad;

        public float DelayBetweenMultipleRewards = 0.4f;
        
        [PrefabPath(typeof(RuntimeAnimatorController))]
        public string AnimationControllerPath;
        
        public readonly Signal<int> OnPanelUpdatedSignal = new Signal<int>();
        
        /// <summary>
        /// Requires an Animator and a StateMachineBehaviourListener on the same object, and hands
        /// the animator to the listener.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            Animator = GetComponent<Animator>();
            StateMachineBehaviourListener = GetComponent<StateMachineBehaviourListener>();
            StateMachineBehaviourListener.SetAnimator(Animator);
        }

        public void SetRuntimeAnimator(ResourceLoader resourceLoader)
        {
            RuntimeAnimatorController animatorController = resourceLoader.LoadResource<RuntimeAnimatorController>(AnimationControllerPath);
            Animator.runtimeAnimatorController = animatorController;
        }

        public void UpdatePanel()
        {
            OnPanelUpdatedSignal.Dispatch(Index);
        }

        internal void SetConfig(QuestPanelConfig config)
        {
            Config = config;
            DisableActiveObjects();
        }

        /// <summary>
        /// Scales the cell size only when more than one icon exists at call time.
        /// DestroyExistingIconViews doubles it before clearing, and PopulateData halves it after
        /// building, so a cell of 100 goes to 50 and back to 100 on the next rebuild.
        /// </summary>
        private void ResizeGrid(float resizeValue)
        {
            GridLayoutGroup gridLayoutGroup = RewardGrid.GetComponent<GridLayoutGroup>();
            Vector2 size = gridLayoutGroup.cellSize;
            int numberOfRewards = RewardIconViews.Count;
            
            if (numberOfRewards > 1)
            {
                RewardGrid.GetComponent<GridLayoutGroup>().cellSize = new Vector2(size.x * resizeValue, size.y * resizeValue);
            }
        }
        
        public void PopulateData(DataArgs args)
        {

            BackgroundImage.gameObject.SetActive(true);
            SetText(TitleText, args.Title);
            SetText(DescriptionText, args.Description);
            // Runs before ResizeGrid, so the resize sees the newly built icon count.
            SetRewards(args);
            SetCollectable(false);
            SetProgress(args.Progress, args.Goal);
            SetBackgroundImage(args);
            SetNewMarker(args.IsNewQuest);
            ResizeGrid(.5f);
        }
        
        private void SetRewards(DataArgs args)
        {
            int numRewards = args.RewardTiers.Count;
            
            DestroyExistingIconViews();
            
            CreateRewardIcons(numRewards);

            // A null reward is logged, but the icons are still filled using whatever the utilities
            // return for it.
            if (args.Reward == null)
            {
                string errorMessage = string.Format("Reward is null for Id:{0}, NumRewards:{1}", args.Title, numRewards);
                Debug.LogError(errorMessage);
            }
            
            List<QuestRewardType> rewardTypes = QuestRewardUtils.GetRewardTypes(args.Reward, numRewards);
            for (int i = 0; i < numRewards; i++)
            {
                QuestPanelRewardIconView rewardView = RewardIconViews[i];
                SetText(rewardView.RewardText, QuestRewardUtils.GetRewardString(args.Reward, rewardTypes[i]));
                SetRewardIcon(args.RewardTiers[i], rewardView.RewardIcon);
            }
        }

        private void CreateRewardIcons(int numberOfRewards)
        {
            for (int i = 0; i < numberOfRewards; i++)
            {
                RewardIconViews.Add(CreateRewardIconView());
            }
        }

        private void DestroyExistingIconViews()
        {
            // Done while the old icons still exist, so it undoes the halving applied when they
            // were built.
            ResizeGrid(2);
            for (int i = 0; i < RewardIconViews.Count; i++)
            {
                Destroy(RewardIconViews[i].gameObject);
            }
            RewardIconViews.Clear();
        }

        private QuestPanelRewardIconView CreateRewardIconView()
        {
            QuestPanelRewardIconView rewardView = Instantiate(Config.RewardTemplate);
            rewardView.transform.SetParent(RewardGrid, false);
            return rewardView.GetComponent<QuestPanelRewardIconView>();
        }

        private void SetBackgroundImage(DataArgs args)
        {
            // Any faction other than these three keeps the current background sprite.
            switch (args.Faction)
            {
                case FactionType.Plants:
                    BackgroundImage.sprite = Config.PlantBackground;
                    break;
                case FactionType.Zombies:
                    BackgroundImage.sprite = Config.ZombieBackground;
                    break;
                case FactionType.All:
                    BackgroundImage.sprite = Config.CoopBackground;
                    break;
            }
        }
        
        public void OnRefreshButtonPressed()
        {
            RefreshButtonPressedSignal.Dispatch(Index);
        }

        public void OnCollectButtonPressed()
        {
            CollectButtonPressedSignal.Dispatch();
        }

        private void SetRewardIcon(int rewardTier, Image rewardIcon)
        {
            if (rewardTier >= 0 && rewardTier < Config.RewardLevelIcons.Count)
            {
                rewardIcon.overrideSprite = Config.RewardLevelIcons[rewardTier];
                if (RewardPanel != null)
                {
                    RewardPanel.gameObject.SetActive(true);
                }
            }
        }
        
        public void SetRefreshable(bool canRefresh)
        {
            RefreshButton.SetActive(canRefresh);
        }

        public void SetNewMarker(bool showNewMarker)
        {
            NewMarker.SetActive(showNewMarker);
        }

        public void SetCollectable(bool canCollect)
        {
            if (CollectButton != null)
            {
                CollectButton.SetActive(canCollect);    
            }

            if (canCollect)
            {
                foreach (QuestPanelRewardIconView rewardIconView in RewardIconViews)
                {
                    rewardIconView.PlayReadyToCollectAnimation();
                }
            }
        }

        public void HandleCollectButtonTapped()
        {
            CollectButtonPressedSignal.Dispatch();
        }

        /// <summary>
        /// The empty panel is the refreshing layout with no title.
        /// </summary>
        public void PopulateAsEmpty()
        {
            PopulateAsRefreshing(string.Empty);
        }

        public void PopulateAsRefreshing(string title)
        {
            DisableActiveObjects();
            BackgroundImage.sprite = Config.ComingSoonBackground;
            SetText(TitleText, title);
            SetText(DescriptionText, string.Empty);
            // The icons are kept with only their labels blanked, and the timer elements are hidden
            // if a TimerPanel exists.
            for (int i = 0; i < RewardIconViews.Count; i++)
            {
                SetText(RewardIconViews[i].RewardText, string.Empty);
            }
            SetText(ProgressText, string.Empty);

            if (TimerPanel != null)
            {
                EnableTimerObjects(false);
            }
            
        }

        public void PopulateAsTimerPanel(string title, string timeString)
        {
            DisableActiveObjects();
            BackgroundImage.sprite = Config.ComingSoonBackground;
            SetText(TitleText, string.Empty);
            SetText(DescriptionText, string.Empty);

            for (int i = 0; i < RewardIconViews.Count; i++)
            {
                SetText(RewardIconViews[i].RewardText, string.Empty);
            }
            SetText(ProgressText, string.Empty);

            if (TimerPanel != null)
            {
                EnableTimerObjects(true);
                SetText(TimerTitle, title);
                SetText(TimeLeftText, timeString);
            }
        }

        private void DisableActiveObjects()
        {
            foreach (GameObject element in ActiveElements)
            {
                if (element == null)
                {
                    continue;
                }
                element.SetActive(false);
            }
        }

        private void EnableTimerObjects(bool active)
        {
            foreach (GameObject element in TimerDisplayElements)
            {
                if (element != null)
                {
                    element.SetActive(active);  
                }
            }
        }
        
         /// <summary>
         /// Empty or null text also deactivates the label, which is how the placeholder layouts
         /// hide their texts.
         /// </summary>
         private void SetText(TextMeshProUGUI textComponent, string text)
         {
             textComponent.text = text;
             textComponent.gameObject.SetActive(!string.IsNullOrEmpty(text));
         }
        
        /// <summary>
        /// Overload for tweened values: the text shows the floored value and the bar shows the
        /// fraction. For example, 2.7 of 5 reads "2 / 5" and fills 0.54. It does not update
        /// GoalProgress or GoalTotal.
        /// </summary>
        public void SetProgress(float progress, int total)
        {
            int progressFloored = Mathf.FloorToInt(progress);
            SetProgressText(progressFloored, total);
            SetProgressBar(progress / total, total);
        }

        /// <summary>
        /// Chosen by PopulateData because Progress is an int, and it records the whole values
        /// through SetProgressBar.
        /// </summary>
        private void SetProgress(int progress, int total)
        {
            SetProgressText(progress, total);
            SetProgressBar(progress, total);
        }

        private void SetProgressBar(int progress, int total)
        {
            GoalProgress = progress;
            GoalTotal = total;
            // Casting before dividing keeps the fraction, so 3 of 4 gives 0.75 instead of the
            // integer result 0.
            SetProgressBar((float)progress / total, total);
        }
        
        /// <summary>
        /// Only the upper end is capped at 1. The progress panel is hidden when the total is zero
        /// or less, and the fill is the bar's anchorMax.x.
        /// </summary>
        private void SetProgressBar(float progressPct, int total)
        {
            if (progressPct > 1)
            {
                progressPct = 1f;
            }

            ProgressPanel.gameObject.SetActive(total > 0);
            ProgressBarTransform.anchorMax = new Vector2(progressPct, ProgressBarTransform.anchorMax.y);//Only anchor assignment possible not the whole thing
        }
      
        private void SetProgressText(int progress, int total)
        {
            // Clamped to the 0..total range for display, so 7 of 5 reads "5 / 5" while the bar is
            // capped separately.
            progress = Mathf.Clamp(progress, 0, total);
            SetText(ProgressText, string.Format("{0} / {1}",progress, total));
        }
    }
}
