/*
 * Unity vector helpers: one builds a z-axis rotation that faces from one point toward another, and
 * the other converts a screen point to a world point through the main camera.
 */
using UnityEngine;

namespace BravoNor.Utilities{
	public class VectorUtils {
		public static Quaternion RotateToTarget(Vector3 sourcePosition, Vector3 targetPosition)
		{
			Vector3 difference = targetPosition - sourcePosition;

			if(difference != Vector3.zero)
			{
				// Atan2 measures from +x, so subtracting 90 aims the object's +y axis at the
				// target. For example, a target straight to the right gives -90 degrees.
				float angle = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg - 90f;
				return Quaternion.AngleAxis(angle, Vector3.forward);
			}

			return Quaternion.AngleAxis(0f, Vector3.forward);
		}

		public static Vector3 ScreenToWorldPoint(Vector2 screenPosition)
		{
			return Camera.main.ScreenToWorldPoint((Vector3)screenPosition);
		}
	}
}
