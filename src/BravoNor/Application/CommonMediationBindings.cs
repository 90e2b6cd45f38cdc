/*
 * Registers the shared view-to-mediator pairs on whichever mediation binder is passed in. Any
 * context that calls AddCommonBindings gets mediators for localized and tagged text, message
 * boxes, card and hero inspection, scrolling, fading, input blocking, screen shake, versus,
 * narrative and PvP profile views.
 */
using strange.extensions.mediation.impl;
using BravoNor.CardInspection;
using BravoNor.Common;
using BravoNor.HeroSelect;
using BravoNor.LandingScreen;
using BravoNor.PVP;
using BravoNor.UI;
using BravoNor.Utilities;
using VersusScreen = BravoNor.VersusScreen;

namespace BravoNor.Application
{
	public class CommonMediationBindings
	{
		public CommonMediationBindings() {}
		
		/// <summary>
		/// Each Bind pairs a view type with its mediator type. When a view of that type registers
		/// with the context, StrangeIoC creates the mediator, injects the view into it and calls
		/// its OnRegister. The method is static and keeps no state of its own.
		/// </summary>
		public static void AddCommonBindings(strange.extensions.mediation.api.IMediationBinder binder)
		{
			binder.Bind<LocalizedTextSetter>().To<LocalizedTextSetterMediator>();
			binder.Bind<CardColorDescriptionScreenView>().To<CardColorDescriptionScreenViewMediator>();
			binder.Bind<VersusScreen.VersusScreenView>().To<VersusScreen.VersusScreenViewMediator>();
			binder.Bind<DismissableTextBubbleView>().To<DismissableTextBubbleViewMediator>();
			binder.Bind<GenericMessageBoxView>().To<GenericMessageBoxViewMediator>();
			binder.Bind<GenericYesNoMessageBoxView>().To<GenericYesNoMessageBoxViewMediator>();
			binder.Bind<CardInspectionPanelView>().To<CardInspectionPanelViewMediator>();
			binder.Bind<CardInspectionOverlayView>().To<CardInspectionOverlayViewMediator>();
			binder.Bind<HeroInspectionPanelView>().To<HeroInspectionPanelViewMediator>();
			binder.Bind<GenericErrorMessageBoxView>().To<GenericErrorMessageBoxViewMediator>();
			binder.Bind<ScreenInputBlockerView>().To<ScreenInputBlockerViewMediator>();
			binder.Bind<SnapScrollerView>().To<SnapScrollerViewMediator>();
			binder.Bind<FaderView>().To<FaderViewMediator>();
			binder.Bind<TaggedTextView>().To<TaggedTextViewMediator>();
			binder.Bind<ShakeScreenNotifier>().To<ShakeScreenNotifierMediator>();
			binder.Bind<PvpProfileInstantiatingView>().To<PvpProfileInstantiatingMediator>();
			binder.Bind<NarrativeScreenView>().To<NarrativeScreenViewMediator>();
		}
	}
}
