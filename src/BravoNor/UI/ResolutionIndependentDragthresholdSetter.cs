/*
 * On Awake, sets the current EventSystem's pixel drag threshold from a physical distance times
 * Screen.dpi. For example, 0.1 inches at 320 dpi gives 32 pixels. When dpi reads 0, a fixed pixel
 * fallback is used instead.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BravoNor.UI
{
	public class ResolutionIndependentDragThresholdSetter : MonoBehaviour 
	{
		public float DragThresholdInInches;
		public int FallbackDragThresholdInPixels;

		public void Awake()
		{
			float dpi = Screen.dpi;
			int dragThreshold;
			if (dpi > 0)
			{
				dragThreshold = (int)(this.DragThresholdInInches * dpi);
			}
			else
			{
				dragThreshold = this.FallbackDragThresholdInPixels;
			}
			EventSystem.current.pixelDragThreshold = dragThreshold;
		}
	}
}
