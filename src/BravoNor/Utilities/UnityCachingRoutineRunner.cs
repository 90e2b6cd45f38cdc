/*
 * Runs coroutines through an injected IRoutineRunner and keeps each one under a string key, so a
 * caller can stop a coroutine by key without holding its IEnumerator. Starting under a key that is
 * already in use first stops that coroutine and forgets it. Coroutines that finish on their own
 * stay in the dictionary until their key is stopped or reused.
 */
using System;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.mediation.impl;

namespace BravoNor.Utilities{
	public class UnityCachingRoutineRunner : CachingRoutineRunner {
		[Inject]
		public IRoutineRunner RoutineRunner { private get; set; }
		[Inject]
		public ChannelLogger Logger { private get; set; }

		private readonly Dictionary<String, IEnumerator> CachedIenumerators;

		public UnityCachingRoutineRunner () {
			this.CachedIenumerators = new Dictionary<String, IEnumerator> ();
		}

		void StartCoroutine(IEnumerator method) {
			this.RoutineRunner.StartCoroutine (method);
		}

		void StopCoroutine(IEnumerator method) {
			this.RoutineRunner.StopCoroutine (method);
		}

		public void StartCoroutine(String key, IEnumerator method) {
			if (this.CachedIenumerators.ContainsKey (key)) {
				// Stopping also removes the key, so the Add below does not throw for a duplicate
				// key.
				this.StopCoroutine (key);
			}

			this.CachedIenumerators.Add (key, method);
			this.StartCoroutine (method);
		}

		public void StopCoroutine(String key) {
			try {
				// This returns null on a miss but it doesn't matter.
				IEnumerator method;
				this.CachedIenumerators.TryGetValue (key, out method);
				this.CachedIenumerators.Remove (key);

				// Any exception raised while stopping is caught and only logged, so this method
				// does not throw.
				this.StopCoroutine (method);
			} catch (Exception) {
				this.Logger.LogDebug ("DECK_EDITOR", () => {
					return String.Format ("Tried to stop a non existant coroutine: {0}", key);
				});
			}
		}
	}
}
