namespace BravoNor.Engine.Components
{
	/// <summary>
	/// A player ability to make cards drawn more costly.
	/// </summary>
	public class DrawnCardCostMultiplier : Multiplier
	{
	}
}
