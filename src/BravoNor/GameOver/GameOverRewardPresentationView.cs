/*
 * Reward view that creates its own presentation controller and can hide itself.
 */
using UnityEngine;

namespace BravoNor.GameOver
{
	public interface GameOverRewardPresentationView
	{
		GameOverRewardPresentationController CreateController ();
		void Hide ();
	}
}
