/*
 * Fetches the Origin locale and hands it to the standalone platform bridge. The command is
 * retained while a coroutine waits for the client, asks for the locale and then releases. An empty
 * locale, or a bridge of another type, leaves the locale unchanged, but the command still
 * releases.
 */
using System;
using System.Collections;
using BravoNor.Application;
using BravoNor.Engine.Utilities;
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Origin
{
    public class GetOriginLocale : OriginCommandBase
    {
        public GetOriginLocale()
            : base()
        {
        }

        [Inject]
        public IRoutineRunner RoutineRunner { get; set; }

        [Inject]
        public NativePlatformBridge PlatformBridge { get; set; }

        [Inject]
        public LocaleProvider LocaleProvider { get; set; }

        protected override void OnExecute()
        {
            Retain();
            RoutineRunner.StartCoroutine(GetLocale());
        }

        IEnumerator GetLocale()
        {
            // yield return null resumes on the next frame, so availability is checked once per
            // frame before the request.
            while (!Client.Available)
            {
                yield return null;
            }

            Client.GetLocale((locale) =>
                {
                    if (!String.IsNullOrEmpty(locale) && PlatformBridge is StandalonePlatformBridge) {
                        (PlatformBridge as StandalonePlatformBridge).OriginLocale = locale;
                        // The bridge's locale is set first so the provider's update reads the new
                        // value.
                        LocaleProvider.UpdateLocale();
                    }
                    Release();
                });
        }
    }
}
