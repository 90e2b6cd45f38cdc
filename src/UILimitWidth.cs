/*
 * Every frame, in edit mode too, sets this RectTransform's sizeDelta width to the nearest parent
 * CanvasScaler's width, capped at MaxWidth, and leaves height unchanged. Example: scaler width
 * 1200 with MaxWidth 800 gives 800, and width 600 gives 600. With no CanvasScaler above it, the
 * component disables itself.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UILimitWidth : MonoBehaviour 
{
	[FormerlySerializedAs("_maxWidth")]
	public int MaxWidth;
	
	RectTransform Scaler;
	RectTransform Rect;

	void OnEnable ()
	{
		CanvasScaler canvasScaler = GetComponentInParent<CanvasScaler>();
		Scaler = canvasScaler != null ? canvasScaler.transform as RectTransform : null;
		if (Scaler == null)
		{
			enabled = false;
		}

		Rect = GetComponent<RectTransform>();
	}

	void Update () 
	{
		Vector2 myDim = Rect.sizeDelta;
		Vector2 thingDim = Scaler.sizeDelta;

		if (thingDim.x > MaxWidth)
		{
			myDim.x = MaxWidth;
		}
		else
		{
			myDim.x = thingDim.x;
		}

		Rect.sizeDelta = myDim;
	}
}
