using strange.extensions.signal.impl;

namespace BravoNor.Game
{
	/// <summary>
	/// Both mulligan signals carry an int payload.
	/// </summary>
	public class MulliganCardSignal : Signal<int> { }
	public class EndMulliganSignal : Signal<int> { }
}
