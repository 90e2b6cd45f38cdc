/*
 * Supplies the main-phase completion signal to the shared turn-timer start processing, so timers
 * started from these records report completion through it.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine.Records;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
	public class MainPhaseTurnTimerStartRecordProcessor : TurnTimerStartRecordProcessor
	{
		[Inject]
		public MainPhaseTurnTimerCompleteSignal TimerCompleteSignal { private get; set; }
		
		protected override Signal<TurnTimerParameters> GetTimerCompleteSignal()
		{
			return TimerCompleteSignal;
		}
	}
}
