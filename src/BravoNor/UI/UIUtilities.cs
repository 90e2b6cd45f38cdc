/*
 * Static helpers for Unity objects. They change layers, sprite sorting orders and sorting layers
 * either on one object or down a whole hierarchy, measure and copy RectTransform layouts, and set
 * text while hiding its object when the text is empty. RectTransformProperties stores a
 * RectTransform's layout values so they can be applied again to the same or another transform. The
 * helpers keep no shared state.
 */
using BravoNor.Utilities;
using TMPro;
using UnityEngine;

namespace BravoNor.UI
{	
	public static class UIUtilities
	{
		public static void SetLayerRecursively( GameObject baseObject, int layer )
		{
			// Iterating a Transform yields its direct children, so the recursion visits every
			// descendant depth-first, inactive ones included.
			baseObject.layer = layer;

			foreach( Transform child in baseObject.transform )
			{
				SetLayerRecursively( child.gameObject, layer );
			}
		}

		public static void SetSpriteSortingOrderRecursively( GameObject baseObject, int sortingOrder )
		{
			// Objects without a SpriteRenderer are left unchanged, but their children are still
			// visited.
			SetSpriteSortingOrder( baseObject, sortingOrder );
	
			foreach( Transform child in baseObject.transform )
			{
				SetSpriteSortingOrderRecursively( child.gameObject, sortingOrder );
			}
		}

		/// <summary>
		/// Sets sortingOrder only on a SpriteRenderer on this object itself.
		/// </summary>
		public static void SetSpriteSortingOrder( GameObject baseObject, int sortingOrder )
		{
			var spriteRenderer = baseObject.GetComponent< SpriteRenderer >();
			if( null != spriteRenderer )
			{
				spriteRenderer.sortingOrder = sortingOrder;
			}
		}

		//set the sorting layer id on all renderers that are children of the base object to the same 
		//sorting layer that a canvas camera setter is set to
		public static void SetRendererSortingLayerFromCanvasCameraSetter( GameObject baseObject, GameObject objectWithSetter )
		{
			// GetComponentInParent searches objectWithSetter and its ancestors; if no setter is
			// found, nothing changes.
			CanvasCameraSetter cameraSetter = objectWithSetter.GetComponentInParent<CanvasCameraSetter>();
			if( cameraSetter != null )
			{
				SetRendererSortingLayerRecursively( baseObject, cameraSetter.GetLayerId() );
			}
		}

		//set the sorting layer id on all renderers that are children of the base object
		public static void SetRendererSortingLayerRecursively( GameObject baseObject, int layerId )
		{
			// Passing true includes inactive descendants, and the base object's own renderers are
			// included too.
			Renderer[] renderers = baseObject.GetComponentsInChildren<Renderer>(true);

			for (int i = 0; i < renderers.Length; ++i)
			{
				renderers[i].sortingLayerID = layerId;
			}

			// Handle canvas overrides
			Canvas[] canvases = baseObject.GetComponentsInChildren<Canvas>(true);

			// Canvases need their own pass because a Canvas is not a Renderer and the loop above
			// does not reach it.
			for (int i = 0; i < canvases.Length; ++i)
			{
				canvases[i].sortingLayerID = layerId;
			}
		}

		//set the sorting layer id on all renderers that are attached directly to this object to a specific sorting layer id
		public static void SetRendererSortingLayer( GameObject baseObject, int layerId )
		{
			// GetComponents looks only at this object, so unlike the recursive version its
			// children keep their layers.
			Renderer[] renderers = baseObject.GetComponents<Renderer>();

			for (int i = 0; i < renderers.Length; ++i)
			{
				renderers[i].sortingLayerID = layerId;
			}

			// Handle canvas overrides
			Canvas[] canvases = baseObject.GetComponents<Canvas>();

			for (int i = 0; i < canvases.Length; ++i)
			{
				canvases[i].sortingLayerID = layerId;
			}
		}

		public static Bounds CalculateRelativeRectTransformBoundsIgnoreChildren( RectTransform root, RectTransform child)
		{
			// Starting at the extreme float values lets the first corner replace both min and max.
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);

			Vector3[] corners = new Vector3[4];
			child.GetWorldCorners(corners);

			for (int j = 0; j < 4; j++)
			{
				// Each world corner is moved into root's local space, and only the child's own
				// four corners count. Example: corners at root-local (10,20), (10,60), (50,60),
				// (50,20) give min (10,20) and max (50,60), so the bounds have centre (30,40) and
				// size (40,40).
				Vector3 lp = root.worldToLocalMatrix.MultiplyPoint3x4(corners[j]);
				min = Vector3.Min(lp, min);
				max = Vector3.Max(lp, max);
			}

			// A zero-size Bounds at min that then encapsulates max is exactly the min-max box.
			Bounds bounds = new Bounds(min, Vector3.zero);
			bounds.Encapsulate(max);
			
			return bounds;
		}

		public static void CopyRectTransform( RectTransform source, RectTransform destination )
		{
			// Pivot and anchors are assigned before offsetMin, offsetMax and anchoredPosition,
			// whose setters work relative to the current anchors and pivot. The values written
			// last therefore match the source.
			destination.pivot = source.pivot;
			destination.sizeDelta = source.sizeDelta;
			destination.anchorMax = source.anchorMax;
			destination.anchorMin = source.anchorMin;
			destination.offsetMin = source.offsetMin;
			destination.offsetMax = source.offsetMax;
			destination.anchoredPosition = source.anchoredPosition;
		}		

		public static void SetKeyDisableIfEmpty( this LocalizedTextSetter textComponent, string key )
		{
			// The component's own GameObject is the one shown or hidden, so the text object itself
			// hides when the key is null or empty.
			SetKeyDisableIfEmpty( textComponent, textComponent != null ? textComponent.gameObject : null, key );
		}
		public static void SetKeyDisableIfEmpty( this LocalizedTextSetter textComponent, GameObject gameObjectToToggle, string key )
		{
			// A null component stops before anything changes. Otherwise the key reaches SetKey
			// even when null or empty, and only then is the toggle object shown or hidden.
			if (textComponent == null) { return; }
			textComponent.SetKey( key );

			if (gameObjectToToggle == null) { return; }
			gameObjectToToggle.SetActive( !string.IsNullOrEmpty( key ) );
		}
		
		public static void SetTextDisableIfEmpty( this TextMeshProUGUI textComponent, string text )
		{
			SetTextDisableIfEmpty( textComponent, textComponent != null ? textComponent.gameObject : null, text );
		}
		public static void SetTextDisableIfEmpty( this TextMeshProUGUI textComponent, GameObject gameObjectToToggle, string text )
		{
			if (textComponent == null) { return; }
			// Empty text is still written, so a hidden object does not keep its old text.
			textComponent.text = text;

			if (gameObjectToToggle == null) { return; }
			gameObjectToToggle.SetActive( !string.IsNullOrEmpty( text ) );
		}
	}

	/// <summary>
	/// Holds RectTransform layout values. CopyFrom and ApplyTo move the same seven fields in the
	/// same order as CopyRectTransform, so ApplyTo after CopyFrom reproduces the source layout.
	/// </summary>
	public class RectTransformProperties
	{
		public Vector2 AnchoredPosition;
		public Vector3 AnchoredPosition3D;
		public Vector2 AnchorMax;
		public Vector2 AnchorMin;
		public Vector2 OffsetMax;
		public Vector2 OffsetMin;
		public Vector2 Pivot;
		public Rect Rect;
		public Vector2 SizeDelta;
		
		public void CopyFrom(RectTransform rectTransform)
		{
			Pivot = rectTransform.pivot;
			SizeDelta = rectTransform.sizeDelta;
			AnchorMax = rectTransform.anchorMax;
			AnchorMin = rectTransform.anchorMin;
			OffsetMin = rectTransform.offsetMin;
			OffsetMax = rectTransform.offsetMax;
			AnchoredPosition = rectTransform.anchoredPosition;
		}

		public void ApplyTo(RectTransform rectTransform)
		{
			rectTransform.pivot = Pivot;
			rectTransform.sizeDelta = SizeDelta;
			rectTransform.anchorMax = AnchorMax;
			rectTransform.anchorMin = AnchorMin;
			rectTransform.offsetMin = OffsetMin;
			rectTransform.offsetMax = OffsetMax;
			rectTransform.anchoredPosition = AnchoredPosition;
		}

		public override string ToString()
		{
			return string.Format("[AnchoredPosition: {0}, AnchoredPosition3D: {1}, AnchorMax: {2}, AnchorMin: {3}, OffsetMax: {4}, OffsetMin: {5}, Pivot: {6}, Rect: {7}, SizeDelta: {8}", AnchoredPosition, AnchoredPosition3D, AnchorMax, AnchorMin, OffsetMax, OffsetMin, Pivot, Rect, SizeDelta);
		}
	}
}
