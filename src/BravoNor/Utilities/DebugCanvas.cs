using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Utilities
{
	/// <summary>
	/// Builds simple on-screen debug boxes on one canvas. Positions are measured from the canvas's
	/// top-left corner, with y growing downward. A holder is anchored and pivoted at that corner.
	/// One fill-parent child carries the background Image, and another carries the TextMeshPro text
	/// that callers then write to. Fixed boxes take an explicit size, while auto-size boxes use
	/// layout components to fit the holder around the text.
	/// </summary>
	public class DebugCanvas : MonoBehaviour
	{
		public DebugCanvasRoot DebugCanvasRoot;
		public Canvas Canvas;

		public Vector2 GetCanvasDimensions()
		{
			return Canvas.transform.GetComponent<RectTransform>().sizeDelta;
		}

		public TextMeshProUGUI CreateTextBox(int x, int y, int width, int height, int fontSize, Color fontColor, Color backgroundColor)
		{
			GameObject fixedBox = CreateFixedBoxHolder(Canvas.transform, x, y, width, height);
			CreateFullscreenBox(fixedBox.transform, backgroundColor);

			GameObject textHolder = CreateFillParentHolder(fixedBox.transform);
			TextMeshProUGUI text = textHolder.AddComponent<TextMeshProUGUI>();
			text.fontSize = fontSize;
			text.font = DebugCanvasRoot.DebugFont;

			return text;
		}

		public TextMeshProUGUI CreateAutoSizeTextBox(int x, int y, int fontSize, Color fontColor, Color backgroundColor)
		{
			GameObject fixedBox = CreateFitToContentsBoxHolder(Canvas.transform, x, y);
			GameObject fsBox = CreateFullscreenBox(fixedBox.transform, backgroundColor);

			LayoutElement fsElement = fsBox.AddComponent<LayoutElement>();
			// Ignoring layout keeps the background out of the horizontal layout group, so it
			// stretches behind the text instead of sitting beside it.
			fsElement.ignoreLayout = true;

			GameObject textHolder = CreateFillParentHolder(fixedBox.transform);
			TextMeshProUGUI text = textHolder.AddComponent<TextMeshProUGUI>();
			text.fontSize = fontSize;
			text.font = DebugCanvasRoot.DebugFont;

			// The text sizes itself to its preferred width and height, and the holder's layout
			// group and fitter then size the holder to match.
			ContentSizeFitter textContentSizeFitter = textHolder.AddComponent<ContentSizeFitter>();
			textContentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
			textContentSizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;

			return text;
		}

		public GameObject CreateFitToContentsBoxHolder(Transform parent, int x, int y)
		{
			GameObject holder = new GameObject();
			RectTransform holderRT = holder.AddComponent<RectTransform>();

			holderRT.anchorMin = new Vector2(0, 1);
			holderRT.anchorMax = new Vector2(0, 1);

			holderRT.pivot = new Vector2(0, 1);

			// y is negated because, with a top-left anchor and pivot, a positive anchored y moves
			// up. For example, x = 10, y = 20 places the box 10 right of and 20 below the corner.
			holderRT.anchoredPosition = new Vector2(x, -y);

			holder.transform.SetParent(parent, false);

			HorizontalLayoutGroup hlg = holder.AddComponent<HorizontalLayoutGroup>();
			ContentSizeFitter contentSizeFitter = holder.AddComponent<ContentSizeFitter>();
			contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
			contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;

			return holder;
		}

		public GameObject CreateFixedBoxHolder(Transform parent, int x, int y, int width, int height)
		{
			GameObject holder = new GameObject();
			RectTransform holderRT = holder.AddComponent<RectTransform>();

			holderRT.anchorMin = new Vector2(0, 1);
			holderRT.anchorMax = new Vector2(0, 1);

			holderRT.pivot = new Vector2(0, 1);

			holderRT.anchoredPosition = new Vector2(x, -y);
			holderRT.sizeDelta = new Vector2(width, height);

			holder.transform.SetParent(parent, false);

			return holder;
		}

		public GameObject CreateFillParentHolder(Transform parent)
		{
			GameObject parentHolder = new GameObject();

			RectTransform parentHolderRT = parentHolder.AddComponent<RectTransform>();
			parentHolderRT.transform.SetParent(parent, false);
			// Anchors at zero and one, with zero size and position, make this child cover its
			// parent exactly at any parent size.
			parentHolderRT.localPosition = Vector3.zero;
      parentHolderRT.sizeDelta = Vector2.zero;
      parentHolderRT.anchorMin = Vector2.zero;
      parentHolderRT.anchorMax = Vector2.one;
      parentHolderRT.anchoredPosition = Vector2.zero;

			return parentHolder;
		}

		public GameObject CreateFullscreenBox(Color color)
		{
			return CreateFullscreenBox(Canvas.transform, color);
		}

		/// <summary>
		/// This overload lets CreateTextBox place the background inside a box holder, while the
		/// public overload fills the whole canvas.
		/// </summary>
		private GameObject CreateFullscreenBox(Transform parent, Color color)
		{
			GameObject parentHolder = CreateFillParentHolder(parent);
			Image image = parentHolder.AddComponent<Image>();
			image.color = color;
			return parentHolder;
		}
	}
}
