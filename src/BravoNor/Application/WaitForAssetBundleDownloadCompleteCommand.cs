/*
 * Holds a command sequence open until the download-complete signal has fired. It goes through
 * SignalMemorial, so a dispatch that happened before this command ran still counts.
 */
#region Using Statements


#endregion // Using Statements

namespace BravoNor.Application
{
	//--------------------------------------
	//------------- public class -------------
	//-------------------------------------------
	public class WaitForAssetBundleDownloadCompleteCommand : TimedCommand
	{
        //===============================================
        //=============== Public Properties ===============
        //=============================================
        [Inject]
		public SignalMemorial DownloadCompleteSignal { private get; set; }

        //=============================================
        //=============== Protected Methods ===============
        //=============================================
        protected override void OnExecute()	
		{
            // Retain has to come first. If the signal already fired, AddOnce calls Release
            // synchronously, and releasing before retaining would leave the command retained
            // forever.
            Retain();

            DownloadCompleteSignal.AddOnce(Release);
		}	
	}
}
