/*
 * Keeps each object's undimmed colour at the same index as the object in a parallel list, and
 * ReapplyDimmer writes colour times Current back whenever the level changes, while Update steps
 * Current toward Target each frame. ScrapeRenderers must have run before anything is dimmed; until
 * then the lists are empty and ReapplyDimmer changes nothing. Alpha is left as stored, so dimming
 * darkens without making anything see-through.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Game
{
    /// <summary>
    /// Darkens an object and its children: every sprite, renderer material and UI graphic found
    /// by ScrapeRenderers shows its own colour times the current level (1 undimmed), which moves
    /// to the target level over DimTime seconds (at once when DimTime is 0).
    /// </summary>
    public class Dimmer : MonoBehaviour
    {
        /// <summary>
        /// Seconds for a full move between 1 and 0; a smaller change takes its share, e.g. 1 to 0.5
        /// at 0.25 takes 0.125 s. Zero or less makes SetTarget apply the level at once.
        /// </summary>
        public float DimTime = 0.25f;

        private readonly List<SpriteRenderer> Sprites = new List<SpriteRenderer>();
        /// <summary>
        /// Each colour list holds, at the same index, the undimmed colour of the object in the list
        /// just above it.
        /// </summary>
        private readonly List<Color> SpriteColors = new List<Color>();
        private readonly List<Material> Materials = new List<Material>();
        private readonly List<Color> MaterialColors = new List<Color>();
        private readonly List<Graphic> Graphics = new List<Graphic>();
        private readonly List<Color> GraphicColors = new List<Color>();

        /// <summary>
        /// At 1 the stored colours show unchanged; at 0 r, g and b become black.
        /// </summary>
        private float Current = 1.0f;
        private float Target = 1.0f;
        private bool Scraped;

        public void ScrapeRenderers()
        {
            // Undims with the old lists first, so the colours read afterwards are undimmed ones
            // and not dimmed ones taken as the new base.
            ClearDimmer();
            Sprites.Clear();
            Materials.Clear();
            Graphics.Clear();
            foreach (var sprite in GetComponentsInChildren<SpriteRenderer>(true))
            {
                Sprites.Add(sprite);
            }
            // Sprite renderers were taken above and are skipped so their colour is not scaled a
            // second time through a material; reading renderer.material gives each renderer its
            // own material instance.
            foreach (var renderer in GetComponentsInChildren<Renderer>(true))
            {
                if (!(renderer is SpriteRenderer) && renderer.material != null)
                {
                    Materials.Add(renderer.material);
                }
            }
            foreach (var graphic in GetComponentsInChildren<Graphic>(true))
            {
                Graphics.Add(graphic);
            }
            Scraped = true;
            RecalculateColorValues();
        }

        /// <summary>
        /// Takes the colours the objects show now as their undimmed colours.
        /// </summary>
        public void RecalculateColorValues()
        {
            // Before any scrape there is nothing to read; ScrapeRenderers sets Scraped and calls
            // back here, so this branch runs at most once.
            if (!Scraped)
            {
                ScrapeRenderers();
                return;
            }
            // Meant for a level of 1: if called while dimmed, dimmed colours become the base and
            // are dimmed again, e.g. 0.5 times 0.5 shows 0.25.
            SpriteColors.Clear();
            foreach (var sprite in Sprites)
            {
                SpriteColors.Add(sprite.color);
            }
            MaterialColors.Clear();
            foreach (var material in Materials)
            {
                MaterialColors.Add(material.color);
            }
            GraphicColors.Clear();
            foreach (var graphic in Graphics)
            {
                GraphicColors.Add(graphic.color);
            }
        }

        public void SetTarget(float target)
        {
            // Clamped to 0..1, so e.g. 1.4 becomes 1.
            Target = Mathf.Clamp01(target);
            // With a positive DimTime, Update moves Current over the next frames instead.
            if (DimTime <= 0)
            {
                Current = Target;
                ReapplyDimmer();
            }
        }

        /// <summary>
        /// Gives every object its undimmed colour back; the level returns to 1.
        /// </summary>
        public void ClearDimmer()
        {
            Current = 1.0f;
            Target = 1.0f;
            ReapplyDimmer();
        }

        public void ReapplyDimmer()
        {
            // Bounded by both lists, so objects whose colours have not been read yet are left
            // alone.
            for (int i = 0; i < Sprites.Count && i < SpriteColors.Count; i++)
            {
                Sprites[i].color = Dim(SpriteColors[i]);
            }
            for (int i = 0; i < Materials.Count && i < MaterialColors.Count; i++)
            {
                Materials[i].color = Dim(MaterialColors[i]);
            }
            for (int i = 0; i < Graphics.Count && i < GraphicColors.Count; i++)
            {
                Graphics[i].color = Dim(GraphicColors[i]);
            }
        }

        private void Update()
        {
            if (Mathf.Approximately(Current, Target))
            {
                return;
            }
            // The step is a share of the whole 0..1 range: at DimTime 0.25 and a 0.02 s frame it
            // is 0.08, so 1 to 0.5 takes 7 frames; with DimTime 0 or less the target is reached in
            // one frame.
            float step = DimTime > 0 ? Time.deltaTime / DimTime : 1.0f;
            Current = Mathf.MoveTowards(Current, Target, step);
            ReapplyDimmer();
        }

        private Color Dim(Color color)
        {
            return new Color(color.r * Current, color.g * Current, color.b * Current, color.a);
        }
    }
}
