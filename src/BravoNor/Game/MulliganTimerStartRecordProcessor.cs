/*
 * Starts mulligan timers. Completion goes through the mulligan signal, and the base parameters are
 * additionally marked IsForMulligans.
 */
using BravoNor.Engine.Records;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
	public class MulliganTimerStartRecordProcessor : TurnTimerStartRecordProcessor
	{
		[Inject]
		public MulliganPhaseTurnTimerCompleteSignal MulliganTimerCompleteSignal { private get; set; }
		
		protected override Signal<TurnTimerParameters> GetTimerCompleteSignal()
		{
			return MulliganTimerCompleteSignal;
		}

		protected override TurnTimerParameters CreateTimerParameters(EffectRecord record)
		{
			// The base sets the local-player flag from the record's target; this adds only the
			// mulligan flag.
			TurnTimerParameters parameters = base.CreateTimerParameters(record);
			parameters.IsForMulligans = true;
			return parameters;
		}
	}
}
