/*
 * Spinner view that shows or hides its foreground downloader by activating or deactivating one
 * root object.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Common
{
    public class NetworkRequestSpinnerView : View
    {
        public GameObject ForegroundDownloaderRootView;

        public void ShowForegroundDownloadView()
        {
            this.ForegroundDownloaderRootView.SetActive(true);
        }

        public void HideForegroundDownloadView()
        {
            this.ForegroundDownloaderRootView.SetActive(false);
        }
    }
}
