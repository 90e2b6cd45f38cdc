/*
 * Instantiates prefabs under an optional parent; the generic form creates a View of type T and
 * returns it typed as its interface I.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace BravoNor
{
	public interface GameObjectInstantiator
	{
		GameObject InstantiatePrefabWithoutContextAdd(GameObject prefab, GameObject parent = null);

		I InstantiatePrefab<I, T>(GameObject prefabObject, GameObject parent = null) where I : class
			where T : View, I;
	}
}
