/*
 * Loads the account-created view on request and keeps a reference to it, so a cheat command can
 * close it later.
 */
using strange.extensions.signal.impl;
using Newtonsoft.Json.Linq;
using BravoNor.Core;
using UnityEngine;

namespace IxlaRia
{
	public class IxlaRiaDrateDorSuccessfullyCreatedViewController : IDrateDorRegistrationSuccessfulController
	{
		[Inject]
		public IScreenLoader ScreenLoader { private get; set; }
		
		private DrateDorSuccessfullyCreatedView AccountedCreatedView;

		[PostConstruct]
		private void init()
		{

		}

		~IxlaRiaDrateDorSuccessfullyCreatedViewController()
		{
			AccountedCreatedView = null;
		}

		public void LoadAndShowAccountCreatedView()
		{	
			// LoadView returns the instance, which is initialized immediately, before anything
			// else uses it.
			AccountedCreatedView = ScreenLoader.LoadView<DrateDorSuccessfullyCreatedView>(PrefabPathConfigKey.DrateDorCreatedMenu);
			AccountedCreatedView.InitializeView();
		}
			
		public void CheatCloseAccountCreatedView()
        {
            // The field is null before any load, so closing at that point does nothing.
            if(AccountedCreatedView != null)
            {
                AccountedCreatedView.Close();
            }
		}
	}
}
