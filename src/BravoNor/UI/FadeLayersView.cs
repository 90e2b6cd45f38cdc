using BravoNor.Common;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BravoNor.UI
{

    /// <summary>
    /// Adds a dimming overlay to each new screen layer and fades it in or out on request.
    /// </summary>
    public class FadeLayersView : View
    {
        /// <summary>
        /// Extra plane distance that places each fade behind the layer it belongs to.
        /// </summary>
        private const int DISTANCE_BEHIND_LAYER = 25;
        public GameObject FadePrefab;

        public float FadeTime = 0.3f;

        public float MaxAlpha = 0.5f;

        public LayersView LayersView;

        private readonly List<FadeLayer> Fades = new List<FadeLayer>();

        protected override void Awake()
        {
            // Publishes the inspector alpha as the shared default fade strength.
            ScreenConfig.DefaultFadeAlpha = this.MaxAlpha;
            this.LayersView.OnNewLayerCreatedSignal.AddListener(this.AddFade);
        }

        private void AddFade(GameObject newLayer)
        {
            GameObject go = GameObject.Instantiate(this.FadePrefab);
            go.SetActive(true);
            // Parents without keeping world position, so the fade takes the layer's local layout.
            go.transform.SetParent(newLayer.transform, false);

            Canvas canvas = go.GetComponent<Canvas>();
            Image image = go.GetComponentInChildren<Image>();
            BaseRaycaster raycaster = go.GetComponent<BaseRaycaster>();
            BoxCollider b = go.GetComponent<BoxCollider>();

            // New fades start invisible and let input through until first faded in.
            this.SetupFade(canvas, raycaster, image, b);

            this.Fades.Add(new FadeLayer()
                {
                    FadeState = false,
                    Image = image,
                    Raycaster = raycaster,
                    Canvas = canvas,
                    InputBlocker = b,
                });
        }

        private void SetupFade(Canvas canvas, BaseRaycaster raycaster, Image image, BoxCollider b)
        {
            // Fades.Count is still the index of this fade, since it is added to the list after
            // setup. Layer n gets the plane distance of layer n plus 25.
            canvas.planeDistance = LayersView.GetPlaneDistance(this.Fades.Count) + DISTANCE_BEHIND_LAYER;
            raycaster.enabled = false;
            image.color = new Color(image.color.r, image.color.g, image.color.b, 0);
            b.enabled = false;
        }

        /// <summary>
        /// Fades the layer at given index to given alpha if isFaded is true or to 0 if it's false.
        /// It will also set the render layer to be the lowest layer used by the faded GameObject.
        /// </summary>
        /// <param name="isFaded"></param>
        /// <param name="layer"></param>
        /// <param name="alpha"></param>
        /// <param name="screenWithFade">If different than null, it will be used as the GameObject to target the fade in relation to.</param>
        public void SetFadeState(bool isFaded, int layer, float alpha, GameObject screenWithFade)
        {
            // The layer index must match the order in which layers were created, because Fades
            // only grows through AddFade.
            FadeLayer fadeLayer = this.Fades[layer];
            // The sorting layer is reset on every call, even when the fade state does not change.
            this.SetupFadeLayerToBackdrop(fadeLayer, screenWithFade);

            // Repeated requests for the same state are ignored, so a new alpha has no effect while
            // already faded.
            if (fadeLayer.FadeState != isFaded)
            {
                this.Fade(isFaded, layer, alpha);
                // While faded, the raycaster and collider catch input so it does not reach layers
                // behind.
                fadeLayer.Raycaster.enabled = isFaded;
                fadeLayer.InputBlocker.enabled = isFaded;
            }
        }

        /// <summary>
        /// Sets up the render layer to be on the lowest renderer in the screen provided as the back. Works with sprites and canvases.
        /// </summary>
        /// <param name="fadeLayer"></param>
        /// <param name="screenWithFade"></param>
        private void SetupFadeLayerToBackdrop(FadeLayer fadeLayer, GameObject screenWithFade)
        {
            // Starts from "Default" so a screen without renderers does not keep a sorting layer
            // set by an earlier screen.
            fadeLayer.Canvas.sortingLayerName = "Default";
            if(screenWithFade != null)
            {
                SetFadeToLowestRenderLayer(fadeLayer, screenWithFade);
            }
        }

        /// <summary>
        /// Sorts the layers based on layer ordering within the screen, and sets the FadeLayer to be rendered at the lowest one.
        /// </summary>
        /// <param name="fadeLayer"></param>
        /// <param name="screenWithFade"></param>
        private static void SetFadeToLowestRenderLayer(FadeLayer fadeLayer, GameObject screenWithFade)
        {
            var renderLayersInScreen = GetLayersUsedSortedByRenderOrder(screenWithFade);

            if(renderLayersInScreen.Count > 0)
            {
                // Index 0 is the sorting layer drawn first, so the fade sits at the back of the
                // screen.
                fadeLayer.Canvas.sortingLayerID = renderLayersInScreen[0];
            }
        }

        /// <summary>
        /// Gets the layers (as ints) used in the renderers for the given GameObject, and sorts them based on how they appear in 
        /// the ProjectSettings>Editor>Tags and Layers>Sorting Layers section.
        /// </summary>
        /// <param name="screenWithFade"></param>
        /// <returns></returns>
        private static List<int> GetLayersUsedSortedByRenderOrder(GameObject screenWithFade)
        {
            SpriteRenderer[] renderers = screenWithFade.GetComponentsInChildren<SpriteRenderer>();
            Canvas[] canvases = screenWithFade.GetComponentsInChildren<Canvas>();

            List<int> layersUsed = new List<int>(renderers.Length + canvases.Length);
            for(int i = 0; i < renderers.Length; i++)
            {
                layersUsed.Add(renderers[i].sortingLayerID);
            }
            for (int i = 0; i < canvases.Length; i++)
            {
                layersUsed.Add(canvases[i].sortingLayerID);
            }

            List<SortingLayer> layersInOrder = new List<SortingLayer>(SortingLayer.layers);
            layersUsed.Sort((a, b) =>
                {
                    // Orders ids by their position in the project's sorting layer list. An unknown
                    // id gets index -1 and sorts first.
                    return layersInOrder.FindIndex((layer) => { return layer.id == a; }).CompareTo(layersInOrder.FindIndex((layer) => { return layer.id == b; }));
                });
            return layersUsed;
        }

        /// <summary>
        /// Causes the FadeLayer's image component to fade in or out over the FadeTime using the alpha provided.
        /// </summary>
        /// <param name="fadeIn"></param>
        /// <param name="layer"></param>
        /// <param name="alpha"></param>
        private void Fade(bool fadeIn, int layer, float alpha)
        {
            var fadeLayer = this.Fades[layer];
            fadeLayer.FadeState = fadeIn;

            // Cancels any running tween so two tweens never write the same image.
            fadeLayer.CancelFadeTween();

            Image fade = this.Fades[layer].Image;
            var startColor = fade.color;
            fadeLayer.FadeTween = TweenFactory.GetInstance().Value(this.gameObject, 
                (float v) => 
                    { 
                        fade.color = new Color(startColor.r, startColor.g, startColor.b, v); 
                    },
                    fadeIn ? 0f : startColor.a, 
                    fadeIn ? alpha : 0f, 
                    this.FadeTime);

            // Clearing the tween on completion keeps CancelFadeTween from cancelling a finished
            // tween.
            fadeLayer.FadeTween.onComplete = fadeLayer.HandleTweenComplete;
        }

        private class FadeLayer
        {
            public bool FadeState;
            public Image Image;
            public BaseRaycaster Raycaster;
            public Canvas Canvas;
            public BoxCollider InputBlocker;
            public LTDescr FadeTween;

            public void CancelFadeTween()
            {
                if (this.FadeTween != null)
                {
                    this.FadeTween.cancel();
                }
            }

            public void HandleTweenComplete()
            {
                FadeTween = null;
            }
        }
    }
}
