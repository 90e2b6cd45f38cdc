/*
 * Holds references to the top HUD's child views for HudViewMediator, and records the start of
 * application quit so that configs are no longer applied.
 */
using BravoNor.Social;
using BravoNor.Store;

namespace BravoNor.UI
{
    using Common;
    using BravoNor.Quests;
    using BravoNor.SettingsScreen;
    using strange.extensions.mediation.impl;
    using UnityEngine;

    public class HudView : View
    {
        /// <summary>
        /// Set by OnApplicationQuit; ApplyConfig checks it before touching any child object.
        /// </summary>
        public bool IsQuitting { get; set; }

        public ChatHudIconView ChatIconView;
        public GemCounterView GemCounterView;
        public QuestButtonView QuestButtonView;
        public ShowSettingsButtonView SettingsButton;
        public FreeGemsButtonView FreeGemsButtonView;
        public HudCollectionIconView HudCollectionIconView;

        private void OnApplicationQuit()
        {
            IsQuitting = true;
        }
    }
}
