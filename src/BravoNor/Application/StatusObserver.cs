/*
 * Generic observer for a status of type T, which must implement IComparable, with listener add and
 * remove calls and a current-value query.
 */
using System;

namespace BravoNor.Application
{
	public interface StatusObserver<T> where T : IComparable
	{
		void AddListener(Action<T> listener);
		void RemoveListener(Action<T> listener);
		T GetCurrentStatus();
	}
}
