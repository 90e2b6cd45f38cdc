/*
 * Adapts a DraperBase instance to the DraperService interface by forwarding GetAds, Load and Show
 * unchanged.
 */
using LanroNix.DraperClient;
using System.Collections.Generic;

namespace BravoNor.Draper
{
    public class DraperBaseWrapper : DraperService
    {
        /// <summary>
        /// Write-only to outside code. DraperInitializerCommand sets it once Draper.Base exists,
        /// and every method dereferences it, so calls made before then throw
        /// NullReferenceException.
        /// </summary>
        public DraperBase DraperBase { private get; set; }

        public void GetAds(string placementName, Dictionary<string, string> attributes, System.Action<Queue<DraperNativeUnityAd>> onCompletion)
        {
            DraperBase.GetAds(placementName, attributes, onCompletion);
        }

        public void Load(string placementName, Dictionary<string, string> attributes, System.Action<bool> hasLoadedCallback, int timeoutSeconds)
        {
            DraperBase.Load(placementName, attributes, hasLoadedCallback, timeoutSeconds);
        }

        public void Show(ShowCompletedDelegate showCompletedDelegate)
        {
            DraperBase.Show(showCompletedDelegate);
        }
    }
}
