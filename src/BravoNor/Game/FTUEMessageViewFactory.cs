using BravoNor.Core.Data;
using BravoNor.Utilities;
using strange.extensions.context.api;
using UnityEngine;

namespace BravoNor.Game
{
	/// <summary>
	/// Builds a tutorial message view from its prefab, with the translated text, type, place,
	/// narrator and tap-to-continue hint that the message's config asks for.
	/// </summary>
	public class FTUEMessageViewFactory
	{
		public const string MESSAGE_PREFAB_PATH = "Prefabs/FTUE/FTUEMessage";

		[Inject]
		public ResourceInstantiator ResourceInstantiator { private get; set; }

		[Inject]
		public LocalizationMapper LocalizationMapper { private get; set; }

		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject RootView { private get; set; }

		public FTUEMessageView CreateView(MessageEventConfig config)
		{
			FTUEMessageView view = CreateView(config.ViewType, config.TextKey, config.DismissConfig);
			view.SetPosition(config.X, config.Y);
			view.SetNarrator(config.Narrator);
			view.TelemetryEvent = (CopernicusEvents.CopernicusFunnelEventsVersionThree)config.TelemetryEvent;
			return view;
		}

		public FTUEMessageView CreateView(MessageViewType type, string textKey, GameEventDismissConfig dismissConfig)
		{
			FTUEMessageView view = ResourceInstantiator.InstantiatePrefab<FTUEMessageView, FTUEMessageViewComponent>(MESSAGE_PREFAB_PATH, RootView);
			view.SetType(type);
			view.SetText(LocalizationMapper.TranslateString(textKey));
			// Only a message the player taps away tells the player to tap.
			view.SetTapToContinueIsVisible(dismissConfig != null && dismissConfig.Type == GameEventDismissType.Tap);
			return view;
		}
	}
}
