/*
 * On Android, turns fullscreen off when the screen's height-to-width ratio exceeds the
 * "MaxAspectRatio" float read from GatsClient.
 */
using BravoNor.Application;
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class SelectivelyDisableAndroidFullScreenCommand : TimedCommand
    {
        private const string MAX_ASPECT_RATIO_GATS_KEY = "MaxAspectRatio";
        /// <summary>
        /// With float.MaxValue as the default, no ratio exceeds the limit unless the property is
        /// provided.
        /// </summary>
        private const float DEFAULT_MAX_ASPECT_RATIO = float.MaxValue;

        [Inject] public GatsClientInterface GatsClient { private get; set; } 

        protected override void OnExecute()
        {
            bool isAndroid = DefineReader.GetInstance().IsAndroid(false);
            
            if (isAndroid && IsScreenTooTall())
            {
                Screen.fullScreen = false;   
            }
        }

        private bool IsScreenTooTall()
        {
            // A zero width would make the ratio infinite, so it is reported as not too tall.
            if (Screen.width == 0)
            {   
                return false;
            }
            
            float maxAspectRatio = GatsClient.GetFloatProperty(MAX_ASPECT_RATIO_GATS_KEY, DEFAULT_MAX_ASPECT_RATIO);
            // Example: 2400 high by 1080 wide gives 2.22; with a limit of 2.0 the screen counts as
            // too tall.
            float aspectRatio = (float)Screen.height / Screen.width;

            return aspectRatio > maxAspectRatio;
        }
    }
}
