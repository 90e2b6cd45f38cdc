/*
 * Screen contract taken by ScreenLoader: it loads either as a coroutine with separate loaded and
 * ready callbacks, or blocking with only a ready callback. Lifecycle calls then report loaded,
 * fully shown, interactive and destroyed states.
 */
using System.Collections;
using System;
using UnityEngine;

namespace BravoNor.Common
{
	public interface LoadableScreen
	{
		ScreenConfig ScreenConfig { get; set; }
		IEnumerator LoadScreenAsync(ResourceInstantiator resourceInstantiator, GameObject rootObject, Action screenLoadedCallback, Action screenReadyCallback);
		void LoadScreenBlocking(ResourceInstantiator resourceInstantiator, GameObject rootObject, Action screenReadyCallback);
		void OnScreenInteractive();
		void OnScreenNotInteractive();
		void OnScreenLoaded();
		void OnScreenFullyShown();
		bool IsShouldBeInteractive();
		bool WantsTouchScript();
		string GetName();
		void OnDestroy();
	}
}
