/*
 * Loads a ScreenRequest using a given instantiator and a callback, and can dispatch a
 * load-finished signal.
 */
using System;
using UnityEngine;

namespace BravoNor
{
	public interface ScreenLoadingStrategy
	{
		void Load(ScreenRequest screen, ResourceInstantiator instantiator, Action callback);

		void DispatchLoadStrategyFinishedSignal();

	}
}
