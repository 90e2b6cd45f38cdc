/*
 * Builds a uGUI overlay debug menu from a tree of DebugEntryNode items. The top 61.8% of the
 * screen is a horizontally scrolling row of menu columns, and a details area fills the rest below
 * it. DrawTree records the menu and root, then starts the DoUpdate coroutine on the
 * DebugMenuComponent. DoUpdate waits until a frame passes with no new DrawTree call, destroys any
 * previous menu object, and rebuilds the canvas, menu area, root MenuLevel and details area in
 * that order. The shared MenuHasChanged and UpdateInProgress flags stop a second rebuild coroutine
 * from starting while one is pending.
 */
using System.Collections;
using BravoNor.Engine;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Utilities{
	public class UguiDebugMenuRenderer : DebugRenderer
	{
		/// <summary>
		/// Screen width is divided by this to size one menu column, so about 3.4 columns fit across
		/// the screen. For example, a screen 1024 px wide gives 301 px columns.
		/// </summary>
		public const float COLUMN_DIVISOR			= 3.4f;
		public const float SCROLLBAR_SENSITIVITY	= 30f;

		private GameObject MenuRootGameObject;
		private MenuLevel RootMenuLevel;
		private DebugMenuComponent MenuView;
		private DebugEntryNode RootNode;
		private GameObject MenuCanvas;
		private GameObject NodeDetailsArea;
		private GameObject NodeDetails;
		private ScrollRect HorizontalScrollRect;
		/// <summary>
		/// Each DrawTree call sets this, and DoUpdate clears it once per frame, so repeated
		/// DrawTree calls push the rebuild back.
		/// </summary>
		private bool MenuHasChanged;
		/// <summary>
		/// Stays true from the moment DrawTree starts DoUpdate until DoUpdate finishes building.
		/// While it is true, DrawTree only updates the fields.
		/// </summary>
		private bool UpdateInProgress;

		public Sprite DefaultButtonSprite { get; private set; }
		public int MenuLayerWidth { get; private set; }
		public int MenuItemWidth { get; private set; }
		public int MenuItemMinHeight { get; private set; }
		public float ScreenScale { get; private set; }

		public UguiDebugMenuRenderer(UnityEngine.Sprite menuButtonSprite)
		{
			this.DefaultButtonSprite = menuButtonSprite;
		}

		public void DrawTree(DebugMenuComponent menu, DebugEntryNode root)
		{
			// Sizes are recomputed from the current screen on every call. For example, at 1024x768
			// the layer width is 301, the item width is 291, the minimum item height is 54 from
			// integer division of 768 by 14, and the scale is 1.0.
			this.MenuLayerWidth		= (int)(UnityEngine.Screen.width / COLUMN_DIVISOR);
			this.MenuItemWidth		= this.MenuLayerWidth - 10;
			this.MenuItemMinHeight	= UnityEngine.Screen.height / 14;
			this.ScreenScale		= UnityEngine.Screen.height / 768.0f;

			this.MenuView			= menu;
			this.RootNode			= root;
			// This is set before the in-progress check, so a DoUpdate that is already running
			// waits one more frame and then builds from the new root.
			this.MenuHasChanged		= true;

			// There is a race at startup. If we see the update is in progress just let it run.
			// Design works because this method simply takes the current root node which will
			// cause all menus to redraw and there is no dependence on an individual node.
			if (this.UpdateInProgress)
			{
				return;
			}
			// Set before the coroutine starts, so a DrawTree that arrives while it runs only
			// updates the fields.
			this.UpdateInProgress = true;

			this.MenuView.StartCoroutine(this.DoUpdate());
		}

		public void UpdateView()
		{
			if (this.RootMenuLevel != null)
			{
				this.RootMenuLevel.RefreshLabels();
			}
			
			// Fix the menus to the left when we select something
			if (this.HorizontalScrollRect != null)
			{
				this.HorizontalScrollRect.horizontalNormalizedPosition = 1;
			}
		}

		public void DisplayEntryDetails(GameObject details)
		{
			// Destroys any previous details first, so only the newest details object stays in the
			// area. NodeDetailsArea exists only after a rebuild, so DoUpdate must have run before
			// this is called.
			this.ClearEntryDetails();

			// Passing false keeps the details' local layout values instead of changing them to
			// preserve the world position.
			details.transform.SetParent(this.NodeDetailsArea.transform, false);
			this.NodeDetails = details;
		}

		public void ClearEntryDetails()
		{
			// Unity's object truth test is false both for null and for an object that has already
			// been destroyed. NodeDetails is not reset here.
			if (this.NodeDetails)
			{
				GameObject.Destroy(this.NodeDetails);
			}
		}

		private IEnumerator DoUpdate()
		{
			// Loops one frame at a time until a frame passes with no new DrawTree call, so a burst
			// of calls leads to a single rebuild.
			while (this.MenuHasChanged)
			{
				this.MenuHasChanged = false;
				yield return new WaitForEndOfFrame();
			}

			if (this.MenuRootGameObject != null)
			{
				// Unity destroys the object later in the frame rather than immediately, and
				// destroying it also removes every child under it.
				GameObject.Destroy(this.MenuRootGameObject);
			}

			this.MenuRootGameObject = new GameObject("Debug Menu");
			this.MenuRootGameObject.transform.SetParent(this.MenuView.gameObject.transform, false);

			// The order matters: the canvas must exist before the menu and detail areas parent to
			// it, and the menu panel must exist before MenuLevel fills it.
			this.BuildCanvas();
			GameObject panel = this.BuildMenuArea();

			this.RootMenuLevel = MenuLevel.CreateMenuLevel(panel, this.RootNode, this, null);

			this.BuildDetailArea();

			// Cleared only after building ends, so any DrawTree call after this point starts a
			// fresh coroutine.
			this.UpdateInProgress = false;
		}

		private void BuildCanvas()
		{
			this.MenuCanvas = new GameObject("Canvas");
			this.MenuCanvas.transform.SetParent(this.MenuRootGameObject.transform, false);

			Canvas canvas				= this.MenuCanvas.AddComponent<Canvas>();
			canvas.renderMode			= RenderMode.ScreenSpaceOverlay;
			// A sorting order of 99 draws this overlay above any overlay canvas with a lower
			// order.
			canvas.sortingOrder			= 99;

			// Receive input events when the mouse hits our surface
			CanvasGroup group			= this.MenuCanvas.AddComponent<CanvasGroup>();
			group.blocksRaycasts		= true;

			Image panel					= this.MenuCanvas.AddComponent<Image>();
			panel.color					= new Color(0.1f, 0.1f, 0.1f, 0.9f);

			// Hijack any input events intended for the game.
			BoxCollider collider		= this.MenuCanvas.AddComponent<BoxCollider>();
			collider.center				= new Vector3(0, 0, -10);
			// A box 9999 by 9999 units, placed at z -10, in front of the game.
			collider.size				= new Vector3(9999, 9999, 1);
			
			// Allow mouse events through
			this.MenuCanvas.AddComponent<GraphicRaycaster>();
		}

		private GameObject BuildMenuArea()
		{
			GameObject horizontalScroll				= new GameObject("Horizontal Scroll Rect");
			this.HorizontalScrollRect				= horizontalScroll.AddComponent<ScrollRect>();
			this.HorizontalScrollRect.horizontal	= true;
			this.HorizontalScrollRect.vertical		= false;

			horizontalScroll.transform.SetParent(this.MenuCanvas.transform, false);
			RectTransform horizontalRT				= AddTopLeftRectTransform(horizontalScroll);
			// Full screen width by 61.8% of the height, which is about 475 px on a 768 px screen.
			// The details area takes the remaining 38.2% directly below.
			horizontalRT.sizeDelta					= new Vector2(Screen.width, Screen.height * 0.618f);


			GameObject viewPort						= new GameObject("ViewPort");
			viewPort.transform.SetParent(horizontalScroll.transform, false);
			RectTransform viewPortRT				= AddFillParentRectTransform(viewPort);

			this.HorizontalScrollRect.viewport		= viewPortRT;
			Image viewPortImage						= viewPort.AddComponent<Image>();
			// The alpha is almost zero, so the Image stays invisible but still gives the Mask a
			// graphic to clip with.
			viewPortImage.color						= new Color(0, 0, 0, 0.01f);
			viewPort.AddComponent<Mask>();
				
			GameObject content						= new GameObject("Panel");
			content.transform.SetParent(viewPort.transform, false);
			RectTransform contentRT					= AddFillParentRectTransform(content);
			contentRT.sizeDelta						= Vector2.zero;

			ContentSizeFitter fitter				= content.AddComponent<ContentSizeFitter>();
			// Only the width fits to preferred size, so the content grows wider as columns are
			// added and becomes scrollable. The height stays tied to the viewport.
			fitter.horizontalFit					= ContentSizeFitter.FitMode.PreferredSize;

			// Add layout
			HorizontalLayoutGroup layout			= content.AddComponent<HorizontalLayoutGroup>();
			layout.childAlignment					= TextAnchor.UpperCenter;
			// Column spacing scales with screen height relative to 768 px.
			layout.spacing							= 1 * this.ScreenScale;
			layout.childForceExpandWidth			= false;
			layout.childForceExpandHeight			= true;

			this.HorizontalScrollRect.content		= contentRT;

			return content;
		}

		private void BuildDetailArea()
		{
			this.NodeDetailsArea = new GameObject("Details Area");
			this.NodeDetailsArea.transform.SetParent(this.MenuCanvas.transform, false);
			RectTransform panelRT			= AddTopLeftRectTransform(this.NodeDetailsArea);
			panelRT.sizeDelta				= new Vector2(Screen.width, Screen.height * (1 - 0.618f));
			// Shifted down by the menu area's height, measured from the top-left anchor.
			panelRT.anchoredPosition		= new Vector2(0, -Screen.height * 0.618f);

			GameObject subPanel				= new GameObject("DetailsSeparator");
			subPanel.transform.SetParent(this.NodeDetailsArea.transform, false);
			RectTransform subPanelRT		= AddTopLeftRectTransform(subPanel);
			// A grey line one unit high along the top of the details area, with Screen.height as
			// its width.
			subPanelRT.sizeDelta			= new Vector2(Screen.height, 1);
			Image subImage					= subPanel.AddComponent<Image>();
			subImage.color					= Color.grey;
		}

		/// <summary>
		/// Reuses the RectTransform if the object already has one, and otherwise adds one.
		/// </summary>
		public static RectTransform AddTopLeftRectTransform(GameObject go)
		{
			RectTransform rectTransform = go.GetComponent<RectTransform>();
			if (rectTransform == null)
			{
				rectTransform = go.AddComponent<RectTransform>();
			}

			// This essentially anchors the UI to page using the top left as 0,0
			rectTransform.anchorMin			= new Vector2(0, 1);
			rectTransform.anchorMax			= new Vector2(0, 1);
			rectTransform.pivot				= new Vector2(0, 1);

			return rectTransform;
		}

		public static RectTransform AddFillParentRectTransform(GameObject go)
		{
			RectTransform rectTransform = go.GetComponent<RectTransform>();
			if (rectTransform == null)
			{
				rectTransform = go.AddComponent<RectTransform>();
			}

			// Stretches to the parent on both axes, and with sizeDelta at zero the rect matches
			// the parent exactly.
			rectTransform.anchorMin		= Vector2.zero;
			rectTransform.anchorMax		= Vector2.one;
			rectTransform.pivot			= new Vector2(0, 1);
			rectTransform.sizeDelta		= Vector2.zero;

			return rectTransform;
		}

		public static Vector2 HalfScreenSize()
		{
			// Full width and half height, so 1024x768 gives (1024, 384).
			return new Vector2(Screen.width, Screen.height / 2f);
		}

		public static Vector2 FullScreenSize()
		{
			return new Vector2(Screen.width, Screen.height);
		}

		public void Disable()
		{
			// Stop any background update processes and clean up everything. Used when disabling
			// the debug menu to ensure we don't continue using memory we just threw away.
			this.MenuView.StopAllCoroutines();
			// Destroying MenuRootGameObject below also removes the canvas and every menu object
			// under it.
			this.MenuCanvas = null;
			this.RootMenuLevel = null;

			if (this.MenuRootGameObject != null)
			{
				GameObject.Destroy(this.MenuRootGameObject);
			}
		}
	}
}
