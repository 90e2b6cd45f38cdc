/*
 * Clones prefabs, attaches them under an optional parent and times the work in debug logs.
 * InstantiatePrefab builds on InstantiatePrefabWithoutContextAdd, then registers the root view
 * with the injected context, so that the mediator bound to that view type, for example in
 * TeamBuilderBinder, gets created and injected.
 */
using BravoNor.Common;
using BravoNor.Engine;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor
{
	public class UnityGameObjectInstantiator : GameObjectInstantiator
	{
        
		public UnityGameObjectInstantiator () { }

		[Inject(ContextKeys.CONTEXT)]
		public IContext Context { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }
        
		[Profiled]
		public GameObject InstantiatePrefabWithoutContextAdd(GameObject prefabObject, GameObject parent = null) {
            
			float startInstantiateTime = Time.realtimeSinceStartup;
			// Elapsed time is measured with realtimeSinceStartup in seconds and logged in
			// milliseconds; 0.0123 s is shown as "12.3000".
			GameObject newObject = UnityEngine.Object.Instantiate(prefabObject);
			if (parent != null) {
				Reparent (newObject, parent);
			}
            
			float addViewTime = Time.realtimeSinceStartup - startInstantiateTime;
			// The message is passed as a lambda, so the formatting only runs if the logger accepts
			// the debug level.
			Logger.LogDebug("RESOURCE_LOADING", () => string.Format("It took {0} milliseconds to InstantiatePrefabWithoutContextAdd({1})", (addViewTime * 1000f).ToString ("0.0000"), prefabObject));
     
			return newObject;
		}

		[Profiled]
		public I InstantiatePrefab<I, T>(GameObject prefabObject, GameObject parent = null) where I : class where T : View, I
		{
           
			GameObject newObject = InstantiatePrefabWithoutContextAdd (prefabObject, parent);

			if(null == newObject) {
				return null;
			}
			float startAddTime = Time.realtimeSinceStartup;
			// The view component must sit on the clone's root object. If it is missing, the clone
			// is destroyed and null is returned instead of leaving an unmediated object in the
			// scene.
			T view = newObject.GetComponent<T>();
			if (view == null) {
				UnityEngine.Object.Destroy(newObject);
				return null;
			}
			// Adding the view to the context is what triggers mediator creation and injection for
			// it.
			Context.AddView(view);
            
			float addViewTime = Time.realtimeSinceStartup - startAddTime;
			Logger.LogDebug("RESOURCE_LOADING", () => string.Format("It took {0} milliseconds to Context.AddView({1})", (addViewTime * 1000f).ToString ("0.0000"), prefabObject));
			return view as I;
		}

		private void Reparent(GameObject gameObj, GameObject parent) {
			if (null == parent) {
				return;
			}
			// Passing false keeps the prefab's local position, rotation and scale relative to the
			// new parent instead of preserving its world placement.
			gameObj.transform.SetParent(parent.transform, false);
		}
	}
}
