/*
 * Contract for placement-based ads: GetAds passes a queue of native ads to its callback, Load
 * reports a bool within a timeout in seconds, and Show takes a completion delegate.
 */
using System;
using System.Collections.Generic;
using LanroNix.DraperClient;

namespace BravoNor.Draper
{
	public interface DraperService
	{
		void GetAds(string placementName, Dictionary<string, string> attributes, Action<Queue<DraperNativeUnityAd>> onCompletion);

		void Load(string placementName, Dictionary<string, string> attributes, Action<bool> hasLoadedCallback, int timeoutSeconds);

		void Show(ShowCompletedDelegate showCompletedDelegate);
	}
}
