/*
 * Declares a parameterless signal alongside a command that replaces the local data with fresh
 * defaults and writes them out.
 */
using BravoNor.Application;
using strange.extensions.signal.impl;

namespace BravoNor.LocalDataStore
{
	public class ClearLocalDataSignal : Signal
	{
	}
	public class ClearLocalDataCommand : HeroesCommand
	{
		[Inject] public LocalDataProvider LocalDataProvider { private get; set; }
		
		public override void Execute ()
		{
			LocalDataProvider.ResetAndPersistLocalData();
		}
	}
}
