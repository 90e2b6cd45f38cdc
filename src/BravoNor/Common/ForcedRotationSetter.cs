/*
 * Every LateUpdate, after the frame's other updates, it overwrites the world rotation with
 * RotationValue.
 */
using UnityEngine;

namespace BravoNor.Common
{
	public class ForcedRotationSetter : MonoBehaviour 
	{
		public Vector3 RotationValue;

		void LateUpdate () 
		{
			transform.localEulerAngles = Vector3.zero;
			transform.eulerAngles = RotationValue;
		}
	}
}
