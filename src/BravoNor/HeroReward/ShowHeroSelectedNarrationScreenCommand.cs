/*
 * Shows the narrative for the chosen hero, built from the config's SelectedHeroId, in place of the
 * current screen. When the remote flag turns hero intro narratives off, the dismissed signal fires
 * at once, so listeners continue the same way on either path. AddOnce ties a single dismissal to
 * this screen's completion.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;

namespace BravoNor.HeroReward
{
	public class ShowHeroSelectedNarrationScreenCommand : HeroesCommand
	{
		[Inject]
		public HeroRewardChoiceConfig HeroRewardChoiceConfig { private get; set; }

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public NarrativeLoadableScreen Screen { private get; set; }

		[Inject]
		public HeroRewardNarrativeDismissedSignal HeroRewardNarrativeDismissedSignal { private get; set; }

		[Inject]
		public GatsClientInterface GatsClient { private get; set; }

		public override void Execute()
		{
			if (NarrativesDisabled())
			{
				HeroRewardNarrativeDismissedSignal.Dispatch();
				return;
			}

			Screen.Name = "HeroRewardSelectedNarrativeScreen";
			Screen.ScreenConfig = new ScreenConfig
			{
				HudConfig = TopHudConfig.HiddenConfig
			};
			Screen.PrefabPaths.Add("Prefabs/UI/HeroNarratives/" + HeroRewardChoiceConfig.SelectedHeroId);
			Screen.EnableTouchScript = true;
			Screen.OnNarrativeComplete.AddOnce(HeroRewardNarrativeDismissedSignal.Dispatch);
			ScreenLoader.ReplaceScreenAsync(Screen);
		}

		bool NarrativesDisabled()
		{
			return GatsClient.GetBooleanProperty("TurnOffNarratives_HeroIntro", false);
		}
	}

}
