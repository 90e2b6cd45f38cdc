/*
 * Builds a ScreenTransition for a pair of screens. It looks up a view type in a fixed list of
 * TransitionConfig entries and fetches that view from ScreenTransitionViewFactory. A null screen
 * on either side counts as "Background", so the first screen shown is matched as ("Background",
 * name). The overload with layers and strategies builds through the virtual method, then calls
 * Configure on the result.
 */
using System.Collections.Generic;
using BravoNor.AutomationServer;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.UI;

namespace BravoNor.Common
{
	public class ScreenTransitionFactory
	{
		[Inject]
		public ScreenTransitionViewFactory ViewFactory { private get; set; }

		[Inject]
		public ResourceInstantiator ResourceLoader { private get; set; }

		[Inject]
		public AutomationTimeRecorder TimeRecorder { private get; set; }

		[Inject]
		public IRoutineRunner RoutineRunner { private get; set; }
		
		[Inject]
		public GenericSoundSignal SoundSignal { private get; set; }
		
		[Inject]
		public ApplyTopHudConfigSignal ApplyTopHudConfigSignal { private get; set; }

		/// <summary>
		/// Loaded once per instance. When several configs match, list order decides which one wins.
		/// </summary>
		private readonly List<TransitionConfig> TransitionData = ScreenTransitionConfigFactory.MapTransitions();

		public virtual ScreenTransition CreateTransition(ScreenRequest currentScreen, ScreenRequest nextScreen)
		{
			string currentName = currentScreen == null ? "Background" : currentScreen.Name;
			string nextName = nextScreen == null ? "Background" : nextScreen.Name;
			ScreenTransitionView view = GetTransitionView(currentName, nextName);
			return new ScreenTransition(view, ResourceLoader, SoundSignal, ApplyTopHudConfigSignal, TimeRecorder, RoutineRunner, ViewFactory);
		}

		public ScreenTransition CreateTransition(ScreenRequest currentScreen, bool isCurrentOnTopLayer, ScreenRequest nextScreen, bool isNextOnTopLayer,
												 ScreenLoadingStrategy loadStrategy, ScreenDestroyer destroyer)
		{
			ScreenTransition transition = CreateTransition(currentScreen, nextScreen);
			transition.Configure(currentScreen, isCurrentOnTopLayer, nextScreen, isNextOnTopLayer, loadStrategy, destroyer);
			return transition;
		}

		private ScreenTransitionView GetTransitionView(string currentScreen, string nextScreen)
		{
			string viewType = GetViewType(currentScreen, nextScreen);
			return ViewFactory.GetView(viewType);
		}

		/// <summary>
		/// Returns the first matching ViewType, or an empty string. No map holds the empty key, so
		/// GetView answers it with the synchronous view.
		/// </summary>
		private string GetViewType(string currentScreen, string nextScreen)
		{
			foreach (TransitionConfig transition in TransitionData)
			{
				if (transition.Matches(currentScreen, nextScreen))
				{
					return transition.ViewType;
				}
			}

			return string.Empty;
		}
	}
}
