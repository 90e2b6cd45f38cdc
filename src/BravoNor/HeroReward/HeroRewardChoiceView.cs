/*
 * Drives the hero reward choice screen through its Animator. Public Play methods set triggers, and
 * animator state callbacks turn the end of each animation into a signal that outside code listens
 * for. Awake wires two card collection sub-views to the shared inspector animation settings and
 * anchor positions. CollectCardsAnimationProperties holds the tunable grid layout, timing and
 * audio values those sub-views read.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;

namespace BravoNor.HeroReward
{
    public class HeroRewardChoiceView : View
    {
        public Canvas MainCanvas;
        public HeroRewardOptionView RewardOption1;
        public HeroRewardOptionView RewardOption2;
        /// <summary>
        /// These are plain objects, not components, so they are created here and hidden from the
        /// inspector; Awake fills in their settings.
        /// </summary>
        [HideInInspector] public NewHeroColorCollectCardView CollectCardsView1 = new NewHeroColorCollectCardView();
        [HideInInspector] public NewHeroColorCollectCardView CollectCardsView2 = new NewHeroColorCollectCardView();
        public CollectCardsAnimationProperties AnimProperties;
        public Transform CardAnchor;
        public Transform CollectionAnchor;
        public TextMeshProUGUI YouGotCardsText;
        /// <summary>
        /// Stays at the enum's default until SetFaction is called; SetCardsCollectedText reads it
        /// to pick plant or zombie wording.
        /// </summary>
        private FactionType Faction;

        public Signal IntroAnimationDidFinishSignal = new Signal();
        public Signal SelectionMadeAnimationDidFinishSignal = new Signal();
        public Signal CollectIntroFinishSignal = new Signal();
        public Signal CollectOutroFinishSignal = new Signal();

        public List<string> RewardOptionsHeroIds;
        public HeroRewardChoiceConfig HeroRewardChoiceConfig;

        private Animator Animator;
        
        /// <summary>
        /// Trigger names are cast to AnimationParameter once; the Play methods pass their Id to
        /// SetTrigger.
        /// </summary>
        private static readonly AnimationParameter IntroAnimation = (AnimationParameter)"PlayIntro";
        private static readonly AnimationParameter LeftSelected = (AnimationParameter)"LeftSelected";
        private static readonly AnimationParameter RightSelected = (AnimationParameter)"RightSelected";
        private static readonly AnimationParameter CollectIntro = (AnimationParameter)"CollectIntro";
        private static readonly AnimationParameter CollectOutro = (AnimationParameter)"CollectOutro";

        protected override void Awake()
        {
            Animator = GetComponent<Animator>();
            var stateMachineListener = GetComponent<StateMachineBehaviourListener>();
            // Intro and the two collect steps signal when their state is exited, while the
            // selection signals when the done state is entered.
            stateMachineListener.RegisterExitAction(AnimatorStates.IntroState.Id, HandleIntroAnimationFinished);
            stateMachineListener.RegisterEnterAction(AnimatorStates.DoneState.Id, HandleSelectionMadeAnimationFinished);
            stateMachineListener.RegisterExitAction(AnimatorStates.EnterState.Id, HandleCollectCardIntroFinished);
            stateMachineListener.RegisterExitAction(AnimatorStates.ExitState.Id, HandleCollectCardOutroFinished);

            // Anchor positions are copied as Vector3 values here, so moving the anchors later does
            // not move the grid or collection targets.
            SetupCollectCardsView(CollectCardsView1);
            SetupCollectCardsView(CollectCardsView2);
        }

        private void SetupCollectCardsView(NewHeroColorCollectCardView subView)
        {
            subView.AnimProperties = AnimProperties;
            subView.CollectAnchorPosition = CollectionAnchor.position;
            subView.GridAnchorPosition = CardAnchor.position;
        }

        public void SetHeroRewardChoiceConfig(HeroRewardChoiceConfig heroRewardChoiceConfig)
        {
            HeroRewardChoiceConfig = heroRewardChoiceConfig;
            // Shares the config's list rather than copying it, so changes made through either
            // reference are seen by both.
            RewardOptionsHeroIds = HeroRewardChoiceConfig.HeroIds;
        }

        public void PlayIntroAnimation()
        {
            Animator.SetTrigger(IntroAnimation.Id);
        }

        public void PlayLeftSelectedAnimation()
        {
            Animator.SetTrigger(LeftSelected.Id);
        }

        public void PlayRightSelectedAnimation()
        {
            Animator.SetTrigger(RightSelected.Id);
        }

        public void PlayCollectIntro()
        {
            Animator.SetTrigger(CollectIntro.Id);
        }

        public void PlayCollectOutro()
        {
            Animator.SetTrigger(CollectOutro.Id);
        }


        private void HandleIntroAnimationFinished(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
        {
            IntroAnimationDidFinishSignal.Dispatch();
        }

        private void HandleSelectionMadeAnimationFinished(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
        {
            SelectionMadeAnimationDidFinishSignal.Dispatch();
        }

        private void HandleCollectCardIntroFinished(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
        {
            CollectIntroFinishSignal.Dispatch();
        }

        private void HandleCollectCardOutroFinished(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
        {
            CollectOutroFinishSignal.Dispatch();
        }

        public void SetFaction(FactionType faction)
        {
            Faction = faction;
        }


        public void SetCardsCollectedText(CardColor color, int numCards, LocalizationMapper localizationMapper)
        {
            // Zero cards clears the label instead of showing a count of zero.
            if (numCards == 0)
            {
                YouGotCardsText.text = String.Empty;
                return;
            }
            
            // Any faction other than Plants gets the zombie template. The template receives the
            // count as argument 0 and the translated color name as argument 1.
            var template = localizationMapper.TranslateString(Faction == FactionType.Plants
                ? "Hero_Reward_Cards_Collected_Plants"
                : "Hero_Reward_Cards_Collected_Zombies");

            var colorLoc = localizationMapper.TranslateString(CardColorUtils.GetLocString(color));
            YouGotCardsText.text = string.Format(template, numCards, colorLoc);
        }
    }

    [Serializable]
    public class CollectCardsAnimationProperties
    {
        // Audio
        public string SlideInAudioEvent;
        public string SlideOutAudioEvent;

        [Header("Grid Layout")]
        public int ItemsPerRow = 4;
        public float HorzSpacing = 2.5f;
        public float VertSpacing = -1.8f;
        public Vector3 CardScale = new Vector3(0.25f, 0.25f, 1f);

        [Header("Move Horizontally Into Grid Animation")]
        public float GridTravelTime = .5f;
        public LeanTweenType GridTravelCurve = LeanTweenType.easeOutQuad;
        public float TimeDelayBetweenEachRow = .05f;
        public float TimeDelayBetweenEachColumn = .1f;
        /// <summary>
        /// Time from the start of the grid animation until its completion signal fires; it is fixed
        /// and does not grow with the number of cards.
        /// </summary>
        public float GridTravelCompletionTime = 2f;

        [Header("Move Into Almanac Animation")]
        public float AlmanacTravelTime = .3f;
        public LeanTweenType AlmanacTravelCurve = LeanTweenType.easeInQuad;
        public LeanTweenType AlmanacScaleCurve = LeanTweenType.easeInQuad;
        public float TimeDelayBetweenEachCardCollect = .05f;
        /// <summary>
        /// Plays the same role for the collect animation: its completion fires after this fixed
        /// time, regardless of card count.
        /// </summary>
        public float AlamanacTravelCompletionTime = 1.2f;
    }
}
