/*
 * Presents one kind of game over reward. IsNeeded checks a context, Show binds a view and a
 * context, and StartPresentation takes a completion action. OnRewardCollected signals when a
 * reward is collected.
 */
using strange.extensions.signal.impl;
using System;
using UnityEngine;

namespace BravoNor.GameOver
{
	public interface GameOverRewardPresentationController
	{
		bool IsNeeded (GameOverRewardsViewContext context);

        void Show (GameOverRewardPresentationView view, GameOverRewardsViewContext context);

        void StartPresentation (System.Action onComplete);

        Signal OnRewardCollected {
            get;
        }
	}
}
