using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
	/// <summary>
	/// Carries the id of the card rewarded.
	/// </summary>
	public class ShowSingleCardRewardSignal : Signal<int>
	{
	}
}
