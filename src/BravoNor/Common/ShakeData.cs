/*
 * Mutable value struct of shake time, magnitude and decay, copied on every assignment.
 */
using UnityEngine;

namespace BravoNor.Common
{
	public struct ShakeData
	{
		public float Time;
		public float Magnitude;
		public float Decay;
	}
}
