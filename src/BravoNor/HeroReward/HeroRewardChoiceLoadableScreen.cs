/*
 * Screen that loads the hero reward choice prefab and delays its ready notification until the view
 * reports it has loaded. The command assigns the config and two signals and calls
 * StartWaitingForView before the screen is pushed. Once loaded, the screen fires the subresource
 * signal so the mediator starts its asset loads, gives the config to each instantiated view, and
 * fires the start signal when fully shown.
 */
using strange.extensions.injector.api;
using UnityEngine;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;

namespace BravoNor.HeroReward
{
	public class HeroRewardChoiceLoadableScreen : PrefabListLoadableScreen
	{
		[Inject]
		public HeroRewardChoiceBeginSubresourceLoadSignal LoadSubresourceSignal { private get; set; }

		public HeroRewardChoiceConfig HeroRewardChoiceConfig;
		public HeroRewardChoiceLoadedSignal LoadedSignal;
		public HeroRewardChoiceStartSignal StartSignal;

		public HeroRewardChoiceLoadableScreen() : base()
		{
			WaitsForView = true;
		}

		public void StartWaitingForView()
		{
			LoadedSignal.AddListener(HandleViewLoaded);
		}

		void HandleViewLoaded()
		{
			// Unsubscribing first means the ready notification fires once, even if the loaded
			// signal is dispatched again.
			LoadedSignal.RemoveListener(HandleViewLoaded);
			SendScreenReadyNotification();
		}

		public override void OnScreenLoaded()
		{
			LoadSubresourceSignal.Dispatch();
		}

		protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
		{
			instantiatedObject.GetComponent<HeroRewardChoiceView>().SetHeroRewardChoiceConfig(HeroRewardChoiceConfig);
		}

		public override void OnScreenFullyShown()
		{
			StartSignal.Dispatch();
		}
	}

}
