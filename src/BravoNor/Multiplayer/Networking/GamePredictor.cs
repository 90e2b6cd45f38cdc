/*
 * Predicts play outcomes locally. It snapshots game state, processes plays with optional
 * callbacks, clears history, and exposes bound objects and a facade.
 */
using System;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking
{
	public interface GamePredictor
	{
		void CopyCurrentGameState();
		void ProcessPlay(Play play);
		void ProcessPlay(Play play, Action onSuccess, Action<ServiceFailure> onFailure);
		void ClearHistory();

		T GetBoundInstance<T>();
		GameFacade CreateFacade();
	}
}
