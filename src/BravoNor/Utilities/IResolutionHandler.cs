/*
 * Tracks the resolution and fullscreen state, switches to fullscreen or windowed, and signals
 * fullscreen changes with a bool payload.
 */
using JetBrains.Annotations;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Utilities
{
    public interface IResolutionHandler
    {
        Signal<bool> FullscreenStateChangedSignal { get; }

        Resolution CurrentResolution { get; }
        bool IsFullscreen { get; }

        void Startup();
        /// <summary>
        /// Returns a bool, unlike SetWindowed, which returns nothing.
        /// </summary>
        bool SetFullscreen( bool fullscreen );

        void SetWindowed( Resolution newResolution );
    }
}
