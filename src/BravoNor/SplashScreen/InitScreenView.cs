/*
 * Empty marker view that gives the init screen mediator something to attach to.
 */
namespace BravoNor.SplashScreen
{
	using strange.extensions.mediation.impl;
	
	public class InitScreenView : View
	{
	}
}
