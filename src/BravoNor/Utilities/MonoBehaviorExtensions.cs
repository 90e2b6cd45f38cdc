/*
 * Returns the object's component of type T, adding a D when none is found.
 */
using UnityEngine;

namespace BravoNor.Utilities
{
	public static class MonoBehaviorExtensions
	{
		public static T GetComponentOrDefault<T, D>( this MonoBehaviour behaviour ) 
			where T : class
			where D : MonoBehaviour, T
		{
			T found = behaviour.GetComponent<T>();
			// Comparing as UnityEngine.Object makes a destroyed component count as missing.
			return found as Object != null ? found : (T)(object)behaviour.gameObject.AddComponent<D>();
		}

		public static T GetComponentOrDefault<T>( this MonoBehaviour behaviour ) 
			where T : MonoBehaviour
		{
			return GetComponentOrDefault<T,T>( behaviour );
		} 
	}
}
