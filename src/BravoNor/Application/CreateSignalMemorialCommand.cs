/*
 * CreateSignalMemorialCommand has an empty OnExecute, so running it only makes the injector build
 * its SignalMemorial, whose PostConstruct subscribes to the asset bundle download-complete signal.
 * SignalMemorial then remembers that the signal fired, so a caller that registers through its
 * AddOnce after the dispatch still gets its callback instead of waiting for a dispatch that has
 * already happened. For this to work, the memorial must be constructed before the signal is
 * dispatched.
 */
#region Using Statements

using System;
using BravoNor.Application;

#endregion // Using Statements

namespace BravoNor.Application
{
	//--------------------------------------
	//------------- public class -------------
	//-------------------------------------------
	public class CreateSignalMemorialCommand : TimedCommand
	{
        //===============================================
        //=============== Public Properties ===============
        //=============================================
        [Inject]
		public SignalMemorial Memorial { private get; set; }

        //=============================================
        //=============== Protected Methods ===============
        //=============================================
        protected override void OnExecute()	
		{
            //No-op, just create the Memorial
		}		
		
	}
	

	//--------------------------------------
	//------------- public class -------------
	//-------------------------------------------
	public class SignalMemorial 
	{
        //===============================================
        //=============== Private Variables ===============
        //=============================================
        bool DidHappen = false;

        //=======================================
        //=============== Constructor ===============
        //=======================================
        public SignalMemorial()
		{
			
		}
		
        //===============================================
        //=============== Public Properties ===============
        //=============================================
        [Inject]
		public BravoNor.ContentDelivery.AssetBundleDownloadCompleteSignal SignalToRemember { private get; set; }
		
		//===============================================
        //=============== Post Construct ===============
        //=============================================
        [PostConstruct]
		public void PostConstruct()
		{
			// A one-shot subscription: after the first dispatch the listener is removed. A
			// dispatch that came before this line is not seen, and DidHappen stays false.
			SignalToRemember.AddOnce(ItHappened);
		}
		
        //===============================================
        //=============== Public Methods ===============
        //=============================================
        public void AddOnce(Action callback)
		{

            // A listener added to the signal after it has fired would wait for another dispatch.
            // Once the memorial has seen the signal, callers run immediately and synchronously
            // instead.
            if (DidHappen)
            {
                callback();
            } 
            else
            {
                // Not fired yet, so the callback waits on the signal itself and runs at most once.
                SignalToRemember.AddOnce(callback);
            }
		}
		
        //=============================================
        //=============== Private Methods ===============
        //=============================================
        void ItHappened()
        {
            // Nothing resets this flag, so once this instance has seen the signal it treats it as
            // having happened for the rest of its life.
            DidHappen = true;
        }
		
	}
}
