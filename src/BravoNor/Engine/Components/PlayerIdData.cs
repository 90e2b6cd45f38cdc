namespace BravoNor.Engine.Components
{
	/// <summary>
	/// This is the player-specific "user" data created when a player connects to the server.
	/// We represent players as entities here as it simplifies passing IDs around for occuping lanes, one thing players can do.
	/// </summary>
	public class PlayerIdData  // NON-COMPONENT VERSION
	{
		public string PlayerId;
		public int EntityId = -1;
	}
}
