/*
 * Opens the settings overlay, either from a button press or from ShowSettingsMenuSignal. Presses
 * are locked until ScreenIsVisibleSignal fires. The settings screen's OnVisibleSignal is set to
 * that same signal, so the screen becoming visible is what unlocks it. Before loading, the view
 * records in SettingsScreenModel whether the top screen is the landing screen;
 * SettingsTabViewMediator reads that flag. SetInitialTab has to be called before a press to have
 * any effect. SettingsLoadableScreen then opens the Help tab when that tab is chosen.
 */
using UnityEngine;
using UnityEngine.UI;

using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using BravoNor.Common;
using BravoNor.Application;
using BravoNor.Game;

namespace BravoNor.SettingsScreen
{
    public class ShowSettingsMenuSignal : Signal
    {
    }

    public class ShowSettingsButtonView : View
    {
        public string PrefabLocation;
        private bool InteractionDisabled;
        /// <summary>
        /// Copied into the loadable screen on each load; it holds the enum's default value until
        /// SetInitialTab is called.
        /// </summary>
        private SettingsTab InitialTab;

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public SettingsLoadableScreen SettingsLoadableScreen { private get; set; }

        [Inject]
        public ScreenIsVisibleSignal ScreenIsVisibleSignal { private get; set; }

        [Inject]
        public GameConfigUtils GameConfigUtils { private get; set; }

        [Inject]
        public SettingsScreenModel SettingsScreenModel { private get; set; }

        [Inject]
        public InputNotifier InputNotifier { private get; set; }

        [Inject]
        public ShowSettingsMenuSignal ShowSettingsMenuSignal { private get; set; }

        [Inject]
        public PC.DropStickiedCardSignal DropStickiedCardSignal { private get; set; }

        protected override void Start()
        {
            base.Start();

            ScreenIsVisibleSignal.AddListener(HandleIsVisible);
            ShowSettingsMenuSignal.AddListener(HandleButtonPress);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            ScreenIsVisibleSignal.RemoveListener(HandleIsVisible);
            ShowSettingsMenuSignal.RemoveListener(HandleButtonPress);
        }

        public void HandleButtonPress()
        {
            if (InteractionDisabled)
            {
                return;
            }
            // Set before the load starts, so it is in place when the settings tab mediator reads
            // it on registration.
            SettingsScreenModel.ShowIdentitySettingsButton = ScreenLoader.GetTopScreen().Name == "LandingScreen";
            LoadScreen();
            InteractionDisabled = true;
            // Dispatched after the load has been requested and the lock set.
            DropStickiedCardSignal.Dispatch();
        }

        private void LoadScreen()
        {
            // Clearing first leaves only this prefab in the list, whatever the list held before.
            SettingsLoadableScreen.PrefabPaths.Clear();
            SettingsLoadableScreen.PrefabPaths.Add(PrefabLocation);
            SettingsLoadableScreen.Name = "SettingsScreen";
            SettingsLoadableScreen.ScreenConfig = new ScreenConfig
            {
                HudConfig = UI.TopHudConfig.HiddenConfig,
                UseFade = true
            };
            SettingsLoadableScreen.InitialTab = InitialTab;
            // Because this is the injected ScreenIsVisibleSignal, HandleIsVisible runs when the
            // settings screen becomes visible.
            SettingsLoadableScreen.OnVisibleSignal = ScreenIsVisibleSignal;
            ScreenLoader.OverlayScreenAsync(SettingsLoadableScreen);
        }

        private void HandleIsVisible()
        {
            SetInteractionDisabled(false);
        }

        /// <summary>
        /// The input exclusion zone is the rect of this object's Image. It is removed while
        /// disabled and added back when enabled. HandleButtonPress writes the field directly, so a
        /// press alone does not change the zone.
        /// </summary>
        public void SetInteractionDisabled(bool disable)
        {
            InteractionDisabled = disable;
            if (disable)
            {
                InputNotifier.RemoveExclusionZone(GetComponent<Image>().rectTransform);
            }
            else
            {
                InputNotifier.AddExclusionZone(GetComponent<Image>().rectTransform);
            }
        }

        public void SetInitialTab(SettingsTab initialTab)
        {
            InitialTab = initialTab;
        }

        public bool GetCanConcede()
        {
            return GameConfigUtils.CanConcede();
        }
    }
}
