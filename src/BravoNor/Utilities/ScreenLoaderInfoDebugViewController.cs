/*
 * Debug overlay that, while enabled, rewrites a text box every frame with the textures used by
 * each screen the screen loader holds. CycleLevel is the entry point: leaving Off starts a
 * coroutine on the injected routine runner, and coming back to Off stops it and hides the debug
 * canvas. Each frame, DoUpdate walks the screen grid's active layers and each layer's screen
 * requests, collecting sprite textures from the SpriteRenderer and Image components under each
 * request's root. The level decides whether only per-request totals or also per-texture lines are
 * written, and sizes are wrapped in color tags graded by warning and error thresholds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using BravoNor.Common;
using BravoNor.Engine.Utilities;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Utilities
{
    public class ScreenLoaderInfoDebugViewController
    {
        /// <summary>
        /// Levels are cycled in declaration order; LastMarker only bounds the wrap and is never
        /// stored as the current level.
        /// </summary>
        public enum ScreenInfoDebugLevel
        {
            Off,
            Totals,
            Full,
            LastMarker
        }

        private const string SCREEN_INFO_DEBUG_KEY = "ScreenLoaderInfo";
        private const string MEMORY_UNKNOWN_COLOR_STRING = "yellow";
        private const string MEMORY_GOOD_COLOR_STRING = "green";
        private const string MEMORY_WARNING_COLOR_STRING = "orange";
        private const string MEMORY_ERROR_COLOR_STRING = "red";
        private const long MEMORY_TOTAL_WARNING_LEVEL = 8 * 1024 * 1024;    // 8 Mb
        private const long MEMORY_TOTAL_ERROR_LEVEL = 15 * 1024 * 1024;     // 15 Mb
        private const long MEMORY_TEXTURE_WARNING_LEVEL = 1 * 1024 * 1024;  // 1 Mb
        private const long MEMORY_TEXTURE_ERROR_LEVEL = 2 * 1024 * 1024;    // 2 Mb

        [Inject] public DebugCanvasProvider DebugCanvasProvider { private get; set; }
        [Inject] public IRoutineRunner RoutineRunner { private get; set; }
        [Inject] public ScreenLoader ScreenLoader { private get; set; } // used to inspect the loaded screens

        /// <summary>
        /// Starts at Off, the enum's default value, so the first CycleLevel call starts updating.
        /// </summary>
        private ScreenInfoDebugLevel CurrentDebugLevel;
        private TextMeshProUGUI DebugTextArea;
        private IEnumerator UpdateEnumerator;

        /// <summary>
        /// Example: Off to Totals starts the coroutine; Totals to Full only changes the level; Full
        /// plus one is LastMarker, which wraps to Off and stops updating.
        /// </summary>
        public void CycleLevel()
        {
            ScreenInfoDebugLevel newDebugLevel = CurrentDebugLevel + 1;
            if (newDebugLevel >= ScreenInfoDebugLevel.LastMarker)
            {
                newDebugLevel = ScreenInfoDebugLevel.Off;
            }
            
            // The old level is tested first, so starting happens only when leaving Off and
            // stopping only when arriving at Off.
            if (CurrentDebugLevel == ScreenInfoDebugLevel.Off)
            {
                StartUpdating();
            }
            else if (newDebugLevel == ScreenInfoDebugLevel.Off)
            {
                StopUpdating();
            }

            // Assigned after start or stop, but the coroutine yields a frame before its first
            // read, so it sees the new level.
            CurrentDebugLevel = newDebugLevel;
        }

        public ScreenInfoDebugLevel GetCurrentDebugLevel()
        {
            return CurrentDebugLevel;
        }

        private void StartUpdating()
        {
            var debugCanvas = DebugCanvasProvider.GetOrCreateDebugCanvas(SCREEN_INFO_DEBUG_KEY);
            if (debugCanvas != null)
            {
                debugCanvas.Canvas.gameObject.SetActive(true);
            }
            
            // Any earlier coroutine is stopped before a new one is stored, so at most one update
            // routine is tracked.
            if(UpdateEnumerator != null)
            {
                StopUpdating();
            }

            UpdateEnumerator = UpdateRoutine();
            RoutineRunner.StartCoroutine(UpdateEnumerator);
        }

        private void StopUpdating()
        {
            var debugCanvas = DebugCanvasProvider.GetOrCreateDebugCanvas(SCREEN_INFO_DEBUG_KEY);
            if (debugCanvas != null)
            {
                debugCanvas.Canvas.gameObject.SetActive(false);
            }
            
            // Even when nothing is running, the canvas is still hidden before returning.
            if(UpdateEnumerator == null)
            {
                return;
            }
            
            RoutineRunner.StopCoroutine(UpdateEnumerator);
            UpdateEnumerator = null;
        }
        
        /// <summary>
        /// Yields before each update, so the first DoUpdate runs a frame after starting; the loop
        /// never exits, and only StopCoroutine ends it.
        /// </summary>
        public IEnumerator UpdateRoutine()
        {
            while (true)
            {
                yield return null;
                DoUpdate();
            }
            // ReSharper disable once IteratorNeverReturns
        }

        private void DoUpdate()
        {
            var debugCanvas = DebugCanvasProvider.GetOrCreateDebugCanvas(SCREEN_INFO_DEBUG_KEY);
            // Without a canvas nothing is drawn this frame, but the routine keeps running and
            // tries again next frame.
            if(debugCanvas == null)
            {
                return;
            }
            
            // The text box is created on the first update and reused afterwards.
            if(DebugTextArea == null)
            {
                DebugTextArea = debugCanvas.CreateAutoSizeTextBox(5, 5, 15, Color.white, new Color(0f, 0f, 0f, 0.7f));
                DebugTextArea.alignment = TextAlignmentOptions.TopLeft;
                DebugTextArea.OverflowMode = TextOverflowModes.Overflow;
            }

            // The whole report is rebuilt every frame and replaces the previous text.
            StringBuilder stringBuilder = new StringBuilder();
            LogMemoryUsage(stringBuilder, ScreenLoader.GetScreenGrid());
            DebugTextArea.text = stringBuilder.ToString();
        }

        /// <summary>
        /// Per-texture tally within one screen request; References counts the sprite components in
        /// that request that use the texture.
        /// </summary>
        private class TextureEntry
        {
            public Texture Texture;
            public int RuntimeMemorySize;
            public int References;
        }

        /// <summary>
        /// Two components sharing a texture produce one entry with References 2. New entries start
        /// with RuntimeMemorySize -1, which GetFormattedMemoryString shows as "???".
        /// </summary>
        private void UpdateEntry(IDictionary<Texture, TextureEntry> entries, Texture newEntry)
        {
            if (entries.ContainsKey(newEntry))
            {
                entries[newEntry].References++;
            }
            else
            {
                entries.Add(newEntry, new TextureEntry { References = 1, RuntimeMemorySize = -1, Texture = newEntry});
            }
        }

        /// <summary>
        /// Only layers with indices 0 up to GetNumberOfActiveLayers minus one are reported.
        /// </summary>
        private void LogMemoryUsage(StringBuilder stringBuilder, ScreenGrid screenGrid)
        {
            stringBuilder.Append("===== ScreenLoader Texture References =====\n");
            int numberOfActiveLayers = screenGrid.GetNumberOfActiveLayers();
            for (int layerIndex = 0; layerIndex < numberOfActiveLayers; layerIndex++)
            {
                ScreenGrid.ScreenLayer layer = screenGrid.GetLayer(layerIndex);
                stringBuilder.AppendFormat("- Layer {0}\n", layerIndex);
                LogMemoryUsageForLayer(stringBuilder, layer);
            }
        }

        private void LogMemoryUsageForLayer(StringBuilder stringBuilder, ScreenGrid.ScreenLayer layer)
        {
            for (int screenRequestIndex = 0; screenRequestIndex < layer.ScreenRequests.Count; screenRequestIndex++)
            {
                ScreenRequest screenRequest = layer.ScreenRequests[screenRequestIndex];
                stringBuilder.AppendFormat("   - ScreenRequest {0}: {1}\n", screenRequestIndex, screenRequest.Name);
                LogMemoryUsageForRequest(stringBuilder, screenRequest);
            }
        }

        private void LogMemoryUsageForRequest(StringBuilder stringBuilder, ScreenRequest request)
        {
            // A request without a root object gets one NULL line and no texture summary.
            if (request.RootGameObject == null)
            {
                stringBuilder.AppendFormat("      - RootGameObject is NULL\n");
                return;
            }

            // The dictionary is built per request, so a texture used by two requests is counted in
            // each of them.
            Dictionary<Texture, TextureEntry> textureToCountDictionary = new Dictionary<Texture, TextureEntry>();
            
            // sprite renderers
            SpriteRenderer[] spriteRenderers = request.RootGameObject.GetComponentsInChildren<SpriteRenderer>(true);
            // Passing true includes inactive children; components with no sprite are skipped.
            foreach (var spriteRenderer in spriteRenderers)
            {
                if (spriteRenderer.sprite != null)
                {
                    UpdateEntry(textureToCountDictionary, spriteRenderer.sprite.texture);
                }
            }

            // images
            Image[] images = request.RootGameObject.GetComponentsInChildren<Image>(true);
            foreach(var image in images)
            {
                if (image.sprite != null)
                {
                    UpdateEntry(textureToCountDictionary, image.sprite.texture);
                }
            }

            // sorted list
            List<TextureEntry> sortedTextureList = new List<TextureEntry>(textureToCountDictionary.Values);
            // Largest size first, because b is compared to a, so the biggest textures lead the
            // Full listing.
            sortedTextureList.Sort((TextureEntry a, TextureEntry b) =>
            {
                return b.RuntimeMemorySize.CompareTo(a.RuntimeMemorySize);
            });
            
            // output
            long runtimeMemorySizeTotal = 0;
            // A negative sum prints as "???"; with no textures the sum is 0 and prints as "0 B".
            for (int textureIndex = 0; textureIndex < sortedTextureList.Count; textureIndex++)
            {
                TextureEntry textureEntry = sortedTextureList[textureIndex];
                runtimeMemorySizeTotal += textureEntry.RuntimeMemorySize;
            }
            
            stringBuilder.AppendFormat("      - {0} Textures, total size: {1}\n",
                textureToCountDictionary.Count,
                GetFormattedMemoryString(runtimeMemorySizeTotal, MEMORY_TOTAL_WARNING_LEVEL, MEMORY_TOTAL_ERROR_LEVEL));

            // At Totals only the summary line is written; Full also lists each texture with its
            // reference count and its size, graded against the per-texture thresholds.
            if (CurrentDebugLevel >= ScreenInfoDebugLevel.Full)
            {
                for (int textureIndex = 0; textureIndex < sortedTextureList.Count; textureIndex++)
                {
                    TextureEntry textureEntry = sortedTextureList[textureIndex];
                    stringBuilder.AppendFormat("         - {0}, references: {1}, size: {2}\n",
                        textureEntry.Texture.name,
                        textureEntry.References,
                        GetFormattedMemoryString(textureEntry.RuntimeMemorySize, MEMORY_TEXTURE_WARNING_LEVEL, MEMORY_TEXTURE_ERROR_LEVEL));
                }
            }
        }

        /// <summary>
        /// Negative sizes are treated as unknown and shown as "???" in orange; otherwise sizes
        /// below the warning level are green, below the error level orange, and the rest red.
        /// Example: 1.5 MB against the 1 MB and 2 MB texture levels gives &lt;color=orange&gt;1.5
        /// MB&lt;/color&gt;.
        /// </summary>
        private string GetFormattedMemoryString(long runtimeMemorySize, long warningLevel, long errorLevel)
        {
            var runtimeSizeString = (runtimeMemorySize < 0) ? "???" : TextUtils.FormatBytes(runtimeMemorySize);
            string color;
            if (runtimeMemorySize < 0)
            {
                color = MEMORY_WARNING_COLOR_STRING;
            }
            else if (runtimeMemorySize < warningLevel)
            {
                color = MEMORY_GOOD_COLOR_STRING;
            }
            else if (runtimeMemorySize < errorLevel)
            {
                color = MEMORY_WARNING_COLOR_STRING;
            }
            else
            {
                color = MEMORY_ERROR_COLOR_STRING;
            }
            return $"<color={color}>{runtimeSizeString}</color>";
        }
    }
}
