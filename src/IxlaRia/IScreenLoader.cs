/*
 * Screen loading contract built around a root GameObject from SetRoot. Views and ScreenViews load
 * by full path or by PrefabPathConfigKey, and screen views can be checked for or closed together.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using System.Collections.Generic;

namespace IxlaRia
{
    public interface IScreenLoader
    {
        void SetRoot(GameObject rootGO);
        GameObject RootGameObject();
        List<GameObject> GetScreenGameObjects();

        T LoadView<T>(string fullPath, GameObject parent = null) where T : View;
        T LoadView<T>(PrefabPathConfigKey pathKey, GameObject parent = null) where T : View;
        
        /// <summary>
        /// ScreenView loads take no parent argument, unlike the LoadView overloads.
        /// </summary>
        T LoadScreenView<T>(string fullPath) where T : ScreenView;
        T LoadScreenView<T>(PrefabPathConfigKey pathKey) where T : ScreenView;
        
        void CloseAllScreenViews();
        bool AreScreenViewsOpen();
    }
}
