/*
 * Dispatches the download-complete signal without downloading anything, so a SignalMemorial and
 * its waiters proceed as if a download had finished.
 */
#region Using Statements

using BravoNor.ContentDelivery;

#endregion // Using Statements

namespace BravoNor.Application
{
    //--------------------------------------
    //------------- public class -------------
    //-------------------------------------------
    public class SkipDownloadGroupCommand : TimedCommand
    {
        //===============================================
        //=============== Public Properties ===============
        //=============================================
        [Inject]
        public AssetBundleDownloadCompleteSignal DownloadCompleteSignal { private get; set; }

        //=============================================
        //=============== Protected Methods ===============
        //=============================================
        protected override void OnExecute()
        {
            // There is no Retain, so the command finishes as soon as the listeners return. Any
            // memorial sees the signal and remembers it.
            DownloadCompleteSignal.Dispatch();
        }

    }
}
