/*
 * Loads UI prefabs through the injected resource loader, parents them under a given object or the
 * stored root, passes the config to configurable views and localizes their text before returning
 * the requested view component. Screen views loaded through LoadScreenView are also tracked in a
 * list, announced through the view status signal, and dropped when they signal closure;
 * CloseAllScreenViews and AreScreenViewsOpen work on that list. The path-key overloads resolve the
 * key through the config first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{
    public class ScreenLoader : IScreenLoader
    {
        //
        //  Constructors
        //
        public ScreenLoader()
        {
        }

        //
        //  Properties
        //
        [Inject]
        public IResourceLoader Loader
        {
            get;
            set;
        }

        //
        //  Properties
        //
        [Inject]
        public ILocalizer Localizer
        {
            get;
            set;
        }

        //
        //  Properties
        //
        [Inject]
        public SocialViewStatusEventSignal SocialViewStatusEventSignal
        {
            get;
            set;
        }

        //
        //  Properties
        //
        [Inject]
        public IIxlaRiaConfig IxlaRiaConfig
        {
            private get;
            set;
        }

        /// <summary>
        /// Must be called before any load that omits a parent, because LoadView falls back to this
        /// root.
        /// </summary>
        public void SetRoot(GameObject rootGO)
        {
            root = rootGO;
        }

        public GameObject RootGameObject()
        {
            return root;
        }

        public T LoadView<T>(PrefabPathConfigKey pathKey, GameObject parent = null) where T : strange.extensions.mediation.impl.View
        {
            string resolvedPath = IxlaRiaConfig.GetPrefabPath(pathKey);
            return (LoadView<T>(resolvedPath, parent));
        }

        public T LoadView<T>(string fullPath, GameObject parent = null) where T : strange.extensions.mediation.impl.View
        {
            // A missing path gives null, and the method then returns null without instantiating
            // anything; a resource that is not a GameObject makes this cast throw
            // InvalidCastException.
            GameObject prefab = (GameObject)Loader.LoadResource(fullPath);

            if (prefab != null)
            {
                GameObject instance = Loader.InstantiatePrefab(prefab);
                if (parent == null)
                {
                    parent = root;
                }

                // Passing false keeps the prefab's local position, rotation and scale relative to
                // the new parent instead of preserving its world placement.
                instance.transform.SetParent(parent.transform, false);

                IIxlaRiaConfigurableView configurableView = instance.GetComponent<IIxlaRiaConfigurableView>();
                if (configurableView != null)
                {
                    // Views implementing IIxlaRiaConfigurableView receive the same config this
                    // loader uses; other views are left as they are.
                    configurableView.IxlaRiaConfig = IxlaRiaConfig;
                }

                Localizer.UpdateLocalizedStrings(instance);

                // Returns null if the instance's root object has no T component, even though the
                // instance has already been created and parented.
                return instance.GetComponent<T>();
            }
            return null;
        }

        // LoadScreenView is LoadView, but it tracks ScreenView instances for queued logic
        public T LoadScreenView<T>(PrefabPathConfigKey pathKey) where T : ScreenView
        {
            string resolvedPath = IxlaRiaConfig.GetPrefabPath(pathKey);
            return (LoadScreenView<T>(resolvedPath));
        }

        public T LoadScreenView<T>(string fullPath) where T : ScreenView
        {
            var screenView = LoadView<T>(fullPath, parent: null);
            if (screenView == null)
            {
                return null;
            }

            // The closure listener removes the view from tracking, so AreScreenViewsOpen counts
            // only screens that have not signalled closure.
            screenView.OnViewClosedSignal.AddListener(() => { HandleScreenClosed(screenView); });
            screenViews.Add(screenView);

            SocialViewStatusEventSignal.Dispatch(new SocialViewStatusParams(screenView.gameObject,
                                                                            SocialViewLayer.NotYetAssigned,
                                                                            SocialViewAction.Loaded));

            return screenView;
        }

        private void HandleScreenClosed(ScreenView screenView)
        {
            screenViews.Remove(screenView);
        }

        // Closes all tracked screen views that can be force closed; the others stay tracked
        public void CloseAllScreenViews()
        {
            // Iterates over a copy and clears the field first, so any removal that
            // HandleScreenClosed makes while a view closes finds nothing and cannot disturb the
            // loop.
            List<ScreenView> localList = new List<ScreenView>(screenViews);
            screenViews.Clear();

            for (int i = (localList.Count - 1); i >= 0; i--)
            {
                ScreenView currView = localList[i];

                // Destroyed views compare equal to null under Unity's overloaded operator and are
                // dropped from tracking.
                if (currView != null)
                {
                    if (currView.CanForceClose())
                    {
                        currView.CloseImmediately();
                        localList.RemoveAt(i);
                    }
                }
                else
                {
                    localList.RemoveAt(i);
                }
            }

            // Only views that refused a force close, such as IdentityReconciliationMenuView, are
            // put back into the tracked list.
            screenViews.AddRange(localList);
        }

        public bool AreScreenViewsOpen()
        {
            return (screenViews.Count > 0);
        }

        public List<GameObject> GetScreenGameObjects()
        {
            List<GameObject> gameObjectList = new List<GameObject>();

            for (int i = 0; i < screenViews.Count; i++)
            {
                var go = screenViews[i] != null ? screenViews[i].gameObject : null;
                // Destroyed views and objects that are not themselves active are skipped;
                // activeSelf ignores whether the parents are active.
                if (go != null && go.activeSelf == true)
                {
                    gameObjectList.Add(go);
                }
            }

            return (gameObjectList);
        }


        //
        //  Variables
        //
        private GameObject root;
        private List<ScreenView> screenViews = new List<ScreenView>();
    }
}
