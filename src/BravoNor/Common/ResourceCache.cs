/*
 * Path-keyed resource cache: CacheResource returns a load request and reports the path and a
 * success flag to its callback. GetCachedResource and GetInstance, which yields a strange View
 * under an optional parent, read cached entries back; UncacheResource and Clear evict them.
 */
using strange.extensions.mediation.impl;
using System;
using UnityEngine;

namespace BravoNor.Common
{
	public interface ResourceCache
	{
		ResourceLoadRequest CacheResource(string path, Action<string, bool> onCached);
		ResourceLoadRequest CacheResource<T>(string path, Action<string, bool> onCached) where T : UnityEngine.Object;
		UnityEngine.Object GetCachedResource(string path);
		T GetInstance<T>(string path, GameObjectInstantiator instantiator, GameObject parent = null) where T : View;
		void Clear();
		void UncacheResource(string path);
	}
}
