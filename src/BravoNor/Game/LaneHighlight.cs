using UnityEngine;

namespace BravoNor.Game
{
	/// <summary>
	/// One spot's highlight in a lane; shown while a card is dragged over the lane, and the area
	/// that tells which spot a point falls in.
	/// </summary>
	public class LaneHighlight : MonoBehaviour
	{
		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		public bool Overlaps(Vector2 point)
		{
			Collider2D area = GetComponent<Collider2D>();
			return area != null && area.OverlapPoint(point);
		}
	}
}
