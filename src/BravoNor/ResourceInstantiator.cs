/*
 * Combines GameObjectInstantiator and ResourceLoader and adds instantiation by path. The
 * synchronous calls return the new object, while the async calls return a cancelable
 * ResourceLoadRequest and hand the instance to a callback.
 */
using System;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace BravoNor
{
	public interface ResourceInstantiator : GameObjectInstantiator, ResourceLoader {
		GameObject InstantiatePrefabWithoutContextAdd(string prefabPath, GameObject parent = null);

		T InstantiatePrefab<T>(string prefabPath, GameObject parent = null) where T : View;

		ResourceLoadRequest InstantiatePrefabAsync<T>(string prefabPath, Action<T> onPrefabInstantiated, GameObject parent = null)
			where T : View;

		/// <summary>
		/// The path overload of the inherited I/T form, where T must be a View that implements I.
		/// </summary>
		I InstantiatePrefab<I, T>(string prefabPath, GameObject parent = null) where I : class where T : View, I;

		ResourceLoadRequest InstantiatePrefabAsync<I, T>(string prefabPath, Action<I> onPrefabInstantiated,
			GameObject parent = null) where I : class where T : View, I;
	}
}
