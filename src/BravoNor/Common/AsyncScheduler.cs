/*
 * Schedules a plain action, a coroutine method, or an already created enumerator.
 */
using UnityEngine;
using System.Collections;
using System;

namespace BravoNor.Common
{
	public interface AsyncScheduler
	{
		void ScheduleAction(Action action);
		void ScheduleCoroutine(CoroutineMethod coroutineMethod);
		void ScheduleCoroutine(IEnumerator coroutine);
	}
}
