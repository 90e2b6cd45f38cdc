/*
 * Starts the asset bundle download process by firing StartAssetBundleDownloadProcessSignal, which
 * hands control to whatever the context binds to it. It does no downloading itself.
 */
#region Using Statements

using BravoNor.Application;
using BravoNor.ContentDelivery;

#endregion // Using Statements

namespace BravoNor.Application
{
	//--------------------------------------
	//------------- public class -------------
	//-------------------------------------------
	public class StartAssetBundleDownloadProcessCommand : TimedCommand
	{
        //===============================================
        //=============== Public Properties ===============
        //=============================================
        [Inject]
		public StartAssetBundleDownloadProcessSignal StartAssetBundleDownloadProcessSignal { private get; set; }

        //=============================================
        //=============== Protected Methods ===============
        //=============================================
        protected override void OnExecute()	
		{
			// There is no Retain, so this command ends once the dispatch returns. It does not wait
			// for any download to finish.
			StartAssetBundleDownloadProcessSignal.Dispatch();
		}	
		
	}
}
