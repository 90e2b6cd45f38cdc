/*
 * Turns effect-tag signals into on-screen feedback above the entity that the tag belongs to. While
 * the mediator is registered, each ShowEffectTagSignal is matched against the view's TextMap by
 * tag type. The first matching config decides between a localized text floater and a spawned
 * prefab. Both kinds are placed at the world position of the entity's view, looked up through
 * ViewMap by the tag's EntityId.
 */
using BravoNor.Utilities;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
    public class EffectTagVisualsMediator : Mediator
    {
        public EffectTagVisualsMediator()
        {
        }

        [Inject(ContextKeys.CONTEXT)]
        public IContext Context {private get; set;}
        [Inject] public EntityViewMapper ViewMap {private get; set;}
        [Inject] public EffectTagVisuals View {private get; set;}
        [Inject] public ShowEffectTagSignal ShowEffectTagSignal {private get; set;}
        [Inject] public LocalizationMapper LocalizationMapper { private get; set; }
        [Inject] public InlineTextTagConverter InlineTextTagConverter { private get; set; }

        public override void OnRegister()
        {
            // Adding the listener here and removing it in OnRemove keeps the subscription tied to
            // the mediator's lifetime, so a destroyed view gets no further tags.
            ShowEffectTagSignal.AddListener(ShowEffectTag);
        }

        public override void OnRemove()
        {
            ShowEffectTagSignal.RemoveListener(ShowEffectTag);
        }

        private void ShowEffectTag(EffectTagData data)
        {
            // Only the first config whose Type matches is used. If no config matches, the tag is
            // silently ignored.
            foreach (var config in View.TextMap)
            {
                if (config.Type == data.TagType)
                {
                    AddAnimation(config, data);
                    break;
                }
            }
        }

        private void AddAnimation(EffectVisualConfig config, EffectTagData data)
        {
            // Animation types other than Floater and Prefab fall through the switch and show
            // nothing.
            switch (config.AnimationType)
            {
                case EffectVisualType.Floater:
                    CreateFloater(data, config.LocalizationKey);
                    break;
                case EffectVisualType.Prefab:
                    CreatePrefabVisual(data, config.Prefab);
                    break;
            }
        }

        private void CreatePrefabVisual(EffectTagData data, GameObject prefab)
        {
            // The instance is created with no parent; it is only moved to the entity's position.
            var effectObject = GameObject.Instantiate(prefab);
            var viewObj = ViewMap.GetViewObject<ViewObject>(data.EntityId);
            effectObject.transform.position = viewObj.GetGameObject().transform.position;
        }

        private void CreateFloater(EffectTagData data, string locKey)
        {
            var floaterView = View.CreateFloaterView(Context);
            var textToDisplay = LocalizationMapper.TranslateString(locKey);
            // Inline tags are converted after translation, so tags written inside the localized
            // string are processed too.
            textToDisplay = InlineTextTagConverter.Convert(textToDisplay);
            
            var viewObject = ViewMap.GetViewObject<ViewObject>(data.EntityId);
            var pos = viewObject.GetGameObject().transform.position;
            // For example, an entity at (2, 0, 0) with OffsetFromCard (0, 1, 0) gets its floater
            // at (2, 1, 0).
            pos += View.FloaterConfig.OffsetFromCard;
            
            var effectToShow = new EffectFloater(floaterView, textToDisplay, pos, View.FloaterConfig);
            // The View receives the entity id along with the floater, so it can tell which entity
            // each floater belongs to.
            View.Show(data.EntityId, effectToShow);
        }
    }
}
