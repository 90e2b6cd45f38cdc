using UnityEngine;

namespace BravoNor.Game
{
	/// <summary>
	/// Resizes the game camera to make sure a specific amount of space is visible, while maintaining pixel-perfect rendering.
	/// This must be attached to the static camera so it can run in Editor mode.
	/// </summary>
	[ExecuteInEditMode]
	public class CameraResizer : MonoBehaviour
	{
		public float ResourceSourceHeight = 1920F;
		public float ResourceSourceWidth = 1080F;
		public float SpritePixelsToUnits = 100F;
		
		[HideInInspector]
		public bool FixCameraSize = true;

		private Camera Camera;

		public void Awake()
		{
			Camera = GetComponent<Camera>();
			UpdateCameraOrthographicSize();
		}

		/// <summary>
		/// Half the source height in world units; for example 1920 / 2 / 100 = 9.6.
		/// </summary>
		public float GetFixedSize()
		{
			return ResourceSourceHeight / 2 / SpritePixelsToUnits;
		}
		
		public void UpdateCameraOrthographicSize()
		{
			// Camera is null if Awake has not run or no Camera component exists.
			if (FixCameraSize && Camera != null)
			{
				Camera.orthographicSize = GetFixedSize();
			}
		}
	}
}
