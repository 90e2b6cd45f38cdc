/*
 * Creates target icon views from one prefab path, either at once or through an asynchronous load.
 * The asynchronous form hands the view to a callback and can parent it. The synchronous form
 * passes no parent.
 */
using System;
using UnityEngine;

namespace BravoNor.Game
{
    public class TargetIconViewFactory
    {
        public virtual TargetIconView CreateView(ResourceInstantiator resourceInstantiator)
        {
            string fileName = "Prefabs/CardShell/TargetIcon";
            return resourceInstantiator.InstantiatePrefab<TargetIconView, TargetIconViewComponent>(fileName, null);
        }

        public ResourceLoadRequest CreateViewAsync(ResourceInstantiator resourceInstantiator, Action<TargetIconView> callback, GameObject parentGameObject = null)
        {
            string fileName = "Prefabs/CardShell/TargetIcon";
            return resourceInstantiator.InstantiatePrefabAsync<TargetIconView, TargetIconViewComponent>(fileName, callback, parentGameObject);
        }
    }
}
