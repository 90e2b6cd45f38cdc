/*
 * Creates prefab instances with plain Unity instantiation, optionally parenting them without
 * keeping world position; the typed form returns the instance's T component as I.
 */
using System;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.UI {
  public class SimpleUnityGameObjectInstantiator : GameObjectInstantiator {
    public SimpleUnityGameObjectInstantiator() {}

    public GameObject InstantiatePrefabWithoutContextAdd(
        GameObject prefab, GameObject parent = null) {
      GameObject newObject = UnityEngine.Object.Instantiate(prefab);
      if (parent != null) {
        newObject.transform.SetParent(parent.transform, false);
      }
      return newObject;
    }

    public I InstantiatePrefab<I, T>(
        GameObject prefabObject, GameObject parent = null)
        where I : class
        where T : View, I {
      GameObject newObject = InstantiatePrefabWithoutContextAdd(prefabObject, parent);
      // Returns null when the new object has no T component.
      return newObject.GetComponent<T>();
    }
  }
}
