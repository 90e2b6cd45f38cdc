/*
 * Two DebugCanvasProvider implementations. One returns null for every key. The other lazily
 * creates one screen-space overlay canvas per key under the injected DebugCanvasRoot, and returns
 * the same DebugCanvas for later requests with that key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Utilities
{
	public class NullDebugCanvasProvider : DebugCanvasProvider
	{
		public DebugCanvas GetOrCreateDebugCanvas(string key)
		{
			return null;
		}
	}

	public class UnityDebugCanvasProvider : DebugCanvasProvider
	{
		public const RenderMode CANVAS_RENDER_MODE = RenderMode.ScreenSpaceOverlay;
		/// <summary>
		/// The overlay canvas is drawn above overlay canvases that have a lower sorting order.
		/// </summary>
		public const int CANVAS_SORTING_ORDER = 90;
		public const CanvasScaler.ScaleMode CANVAS_SCALE_MODE = CanvasScaler.ScaleMode.ScaleWithScreenSize;
		public const int CANVAS_REFERENCE_RESOLUTION_X = 600;
		public const int CANVAS_REFERENCE_RESOLUTION_Y = 800;
		public const CanvasScaler.ScreenMatchMode CANVAS_SCREEN_MATCH_MODE = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
		/// <summary>
		/// Scaling works against a 600 by 800 reference. A match of 1.0 scales by height only, so a
		/// 1080 by 1600 screen gives a scale of 1600 / 800 = 2 whatever its width.
		/// </summary>
		public const float CANVAS_MATCH_WIDTH_OR_HEIGHT = 1.0f;

		private readonly Dictionary<string, DebugCanvas> CanvasMap = new Dictionary<string, DebugCanvas>();

        [Inject]
        public DebugCanvasRoot DebugCanvasRoot { private get; set; }

		public DebugCanvas GetOrCreateDebugCanvas(string key)
		{
			// The first request for a key builds and stores the canvas, and each later request
			// returns that stored instance.
			if (!CanvasMap.ContainsKey(key))
			{
				CanvasMap.Add(key, ConstructNewDebugCanvas(key));
			}

			return CanvasMap[key];
		}

		private DebugCanvas ConstructNewDebugCanvas(string key)
		{
			GameObject newCanvasRoot = new GameObject("DebugCanvas-" + key);

			Canvas canvas = newCanvasRoot.AddComponent<Canvas>();
			CanvasScaler canvasScaler = newCanvasRoot.AddComponent<CanvasScaler>();

			canvas.renderMode = CANVAS_RENDER_MODE;
			canvas.sortingOrder = CANVAS_SORTING_ORDER;
			canvasScaler.uiScaleMode = CANVAS_SCALE_MODE;
			canvasScaler.referenceResolution = new Vector2(CANVAS_REFERENCE_RESOLUTION_X, CANVAS_REFERENCE_RESOLUTION_Y);
			canvasScaler.screenMatchMode = CANVAS_SCREEN_MATCH_MODE;
			canvasScaler.matchWidthOrHeight = CANVAS_MATCH_WIDTH_OR_HEIGHT;

			// DebugCanvasRoot must already be injected, because the new canvas is parented under
			// its GameObject here.
			newCanvasRoot.transform.SetParent(DebugCanvasRoot.gameObject.transform, false);

			// DebugCanvas is added last and given both references, because its methods build onto
			// this Canvas and use the root's font.
			DebugCanvas debugCanvas = newCanvasRoot.AddComponent<DebugCanvas>();
			debugCanvas.Canvas = canvas;
			debugCanvas.DebugCanvasRoot = DebugCanvasRoot;

			return debugCanvas;
		}
	}
}
