using UnityEngine;

namespace Carrot
{	
	public class GestureSwipe 
	{
		
		#region Variable
		
		private Vector2 FirstPressPos = new Vector2(0, 0);
		private bool GestureStarted = false;
		
		// External
		public float SwipeThicknessAllowed = 0.5f;
		
		/// <summary>
		/// Fractions of the screen size; 0.2 on a 1080-pixel-wide screen means at least 216 pixels.
		/// </summary>
		private float SwipeMinScreenLengthX = 0.2f;
		private float SwipeMinScreenLengthY = 0.2f;
		
		// Calulated by the above percentages * resolution
		private float CalculatedSwipeMinScreenLengthX;
		private float CalculatedSwipeMinScreenLengthY;
		
		/// <summary>
		/// Normalised 0–1 rectangle, converted to pixels when recalculated.
		/// </summary>
		private Rect ActiveScreenRegion;
		private Rect CalculatedActiveScreenRegion;
		
		private DeviceOrientation LastOrientation;
		
		private bool NeedsRecalculation = true;
		
		
		#endregion
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="GestureSwipe"/> class.
		/// </summary>
		public GestureSwipe()
		{
			ActiveScreenRegion = new Rect(0, 0, 1.0f, 1.0f);
			
			NeedsRecalculation = true;
		}
		
		/// <summary>
		/// Sets the active screen region to allow swipes (defaults to entire screen).
		/// </summary>
		/// <param name="region">Region in percentage form (0.0f to 1.0f).</param>
		public void SetActiveScreenRegion(Rect region)
		{
			ActiveScreenRegion = region;
			
			NeedsRecalculation = true;
		}
		
		/// <summary>
		/// Defaults are 0.20f each.  Adjust to restrict how far to swipe left/right or up/down
		/// </summary>
		public void SetSwipeMinScreenLength(float x, float y)
		{
			SwipeMinScreenLengthX = x;
			SwipeMinScreenLengthY = y;
			
			NeedsRecalculation = true;
		}
		
		/// <summary>
		/// Recalculates the orientation.
		/// </summary>
		private void RecalculateOrientation()
		{
			// Adjust the min swipe length by resolution, because this is pixel based
			CalculatedSwipeMinScreenLengthX = SwipeMinScreenLengthX * ((float) Screen.width);
			// Pixel thresholds follow the current screen size, so they are rebuilt when the
			// orientation changes and width and height swap.
			CalculatedSwipeMinScreenLengthY = SwipeMinScreenLengthY * ((float) Screen.height);
			
			// Active screen region
			CalculatedActiveScreenRegion = Rect.MinMaxRect(ActiveScreenRegion.xMin * (float) Screen.width,
			                                        ActiveScreenRegion.yMin * (float) Screen.height,
			                                        ActiveScreenRegion.xMax * (float) Screen.width,
			                                        ActiveScreenRegion.yMax * (float) Screen.height);
			
			// Save the orientation
			LastOrientation = Input.deviceOrientation;
			
			NeedsRecalculation = false;
		}
		
		/// <summary>
		/// Process a swipe if available (allows a single swipe).
		/// </summary>
		/// <returns>Direction the player swiped.</returns>
		public Direction GestureUpdate()
		{
			// Orientation is polled every call, so rotation is picked up without any callback.
			if(NeedsRecalculation || (LastOrientation != Input.deviceOrientation))
			{
				RecalculateOrientation();
			}
			
			
			Direction foundDir = Direction.None;
			
			// Only the first touch is tracked; multi-touch input beyond it is ignored.
			if (Input.touches.Length > 0)
			{
				Touch myTouch = Input.GetTouch(0);
				
				// A press outside the region leaves GestureStarted false, so its release reports
				// nothing.
				if (myTouch.phase == TouchPhase.Began)
				{
					FirstPressPos = new Vector2(myTouch.position.x, myTouch.position.y);
					// ensure the gesture starts inside the active screen region
					if (CalculatedActiveScreenRegion.Contains(FirstPressPos)) 
					{
						GestureStarted = true;
					}
				}
				
				if (myTouch.phase == TouchPhase.Ended)
				{
					if (GestureStarted)
					{
						Vector2 secondPressPos = new Vector2(myTouch.position.x, myTouch.position.y);
						
						// Both the start and end points must lie inside the region.
						if (CalculatedActiveScreenRegion.Contains(secondPressPos)) 
						{
							Vector3 currentSwipe = new Vector3(secondPressPos.x - FirstPressPos.x, secondPressPos.y - FirstPressPos.y);
							
							// Record the length
							float lengthSize = currentSwipe.magnitude;
							
							// Normalize and chart
							currentSwipe.Normalize();
							
							// Chart Vertical Swipes
							if (lengthSize >= CalculatedSwipeMinScreenLengthY)
							{
								// After normalising, the cross-axis component must stay within
								// ±SwipeThicknessAllowed; 0.5 allows about 30 degrees off axis.
								if(currentSwipe.y > 0f && currentSwipe.x > -SwipeThicknessAllowed && currentSwipe.x < SwipeThicknessAllowed ) 
								{
									//up swipe
									//Move up
									foundDir = Direction.Up;
								}
								else if(currentSwipe.y< 0f && currentSwipe.x > -SwipeThicknessAllowed && currentSwipe.x < SwipeThicknessAllowed ) 
								{
									//Down swipe
									//Move down
									foundDir = Direction.Down;
								}
							}
							
							// Chart Horizontal Swipes
							if (lengthSize >= CalculatedSwipeMinScreenLengthX)
							{                            
								// Horizontal checks run last and override a vertical result when
								// both thresholds pass.
								if (currentSwipe.x < 0f && currentSwipe.y > -SwipeThicknessAllowed && currentSwipe.y < SwipeThicknessAllowed) 
								{
									//left
									//Move left
									foundDir = Direction.Left;
								}
								if (currentSwipe.x > 0f && currentSwipe.y > -SwipeThicknessAllowed && currentSwipe.y < SwipeThicknessAllowed) 
								{
									//right
									//Move right
									foundDir = Direction.Right;
								}
							}
						}
					}
					
					// Reset on every release, even one that gave no direction, so each touch
					// yields at most one swipe.
					GestureStarted = false;
				}
			}
			
			return foundDir; 
		}
		
		#region Direction
		
		/// <summary>
		/// Directions the player can swipe.
		/// </summary>
		public enum Direction
		{
			None  = 0,
			Up    = 1,
			Down  = 2,
			Left  = 3,
			Right = 4
		}
		
		#endregion
	}
}
