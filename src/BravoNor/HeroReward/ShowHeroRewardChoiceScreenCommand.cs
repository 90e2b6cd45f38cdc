/*
 * Sets up the injected hero reward choice screen with its config, signals, name and prefab, and
 * arms its wait for the loaded signal. It then pops to the named screen and pushes this one.
 * StartWaitingForView is called before the push so the mediator's loaded dispatch cannot be
 * missed.
 */
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.HeroReward
{
	public class ShowHeroRewardChoiceScreenCommand : HeroesCommand
	{
		[Inject]
		public HeroRewardChoiceConfig HeroRewardChoiceConfig { private get; set; }

		[Inject]
		public string NextScreenName { private get; set; }

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public HeroRewardChoiceLoadableScreen Screen { private get; set; }

		[Inject]
		public HeroRewardChoiceStartSignal HeroRewardChoiceStartSignal { private get; set; }

		[Inject]
		public HeroRewardChoiceLoadedSignal HeroRewardChoiceLoadedSignal { private get; set; }

		public override void Execute()
		{
			Screen.HeroRewardChoiceConfig = HeroRewardChoiceConfig;
			Screen.StartSignal = HeroRewardChoiceStartSignal;
			Screen.LoadedSignal = HeroRewardChoiceLoadedSignal;
			Screen.Name = "HeroRewardChoiceScreen";
			Screen.PrefabPaths.Add("Prefabs/UI/HeroRewardChoiceScreen");
			Screen.StartWaitingForView();

			ScreenLoader.PopToScreenThenPushAndMaintainAsync(NextScreenName, Screen);
		}
	}

}
